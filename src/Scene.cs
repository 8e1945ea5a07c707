/*
 * Loads a regular scene map. prepare loads the stage prefab, which gets this component, and places
 * the player at the entry point or the copy-exit point. It points the camera at the player, hangs
 * an arrow above them, and builds the tile grid. Update lets a left click outside the UI start a
 * talk with a nearby NPC. OnGUI shows the log that prepare appends to.
 */
using UnityEngine;
using Schemas;

public class Scene : MonoBehaviour {
    // Use this for initialization
    void Start() {
        //unload
        Resources.UnloadUnusedAssets();
    }

    void OnDestroy() {
        
    }

    /// <summary>
    /// Any existing Tile is destroyed immediately, so a later Find in the same frame cannot return
    /// the old object. The comma-separated values fill the grid row by row; with 2 rows and 3
    /// columns, entries 0 to 2 go to row 0 and entries 3 to 5 to row 1. The array is one larger in
    /// each dimension, and that extra row and column stay 0.
    /// </summary>
    public static void generateTile(string id) {
        GameObject tileGo = GameObject.Find("Tile");
        if (tileGo != null) {
            Object.DestroyImmediate(tileGo);
        }

        tileGo = new GameObject();
        tileGo.name = "Tile";
        ScrollRpgToolBehaviour behaviour = tileGo.AddComponent<ScrollRpgToolBehaviour>();
        Schemas.SceneMap scene = SceneMapConfig.findById(id);

        

        behaviour.grid.col = scene.col;
        behaviour.grid.row = scene.row;
        behaviour.tiles = new byte[scene.row+1, scene.col+1];
        int count = 0;
        string[] tilesstr = scene.tiles.Split(',');
        for (int i = 0; i < scene.row; i++) {
            for (int j = 0; j < scene.col; j++) {
                behaviour.tiles[i, j] = byte.Parse(tilesstr[count++]);
            }
        }
    }

    // Update is called once per frame
    void Update() {        
        // Clicks are handled only when the last UI hit has no transform, that is, when the click
        // did not land on the UI.
        if (UICamera.lastHit.transform == null) {
            if (Input.GetMouseButtonDown(0)) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // RaycastAll returns hits in no guaranteed order, and the loop stops at the first
                // NPC within 6 units, so at most one NPC talks per click.
                foreach (RaycastHit hit in Physics.RaycastAll(ray)) {
                    NpcControl npc = hit.transform.GetComponent<NpcControl>();
                    if (npc != null && Vector3.Distance(npc.transform.position, Game.playerObject.transform.position) <= 6f) {
                        //鼠标点击射中玩家附近的NPC时，弹出对话
                        npc.talk();
                        break;
                    }
                }
            }
        }
    }

    public static void prepare(string id) {
        // The log grows on every call and is drawn by OnGUI.
        Config.error_msg += "enter:" + id + "\n";
        Schemas.SceneMap scene = SceneMapConfig.findById(id);
        ResourceHelper.Instantiate("stages/" + scene.model, "stages/" + scene.model, (string objname, Object res) => {
            GameObject stageObj = Object.Instantiate(res) as GameObject;
            stageObj.name = "Stage";
            stageObj.transform.localScale = (res as GameObject).transform.localScale;
            stageObj.transform.localPosition = Vector3.zero;
            stageObj.AddComponent<Scene>();
        }, true);
        ResourceHelper.Instantiate(Game.getPrefabFromCareer(Game.player.getVocation()), Game.getPrefabFromCareer(Game.player.getVocation()), (string objname, Object res) => {
            GameObject player = Object.Instantiate(res) as GameObject;
            player.name = "Player";
            player.transform.localScale = Vector3.one;
            // Arriving from a copy or the arena places the player at the copy-exit point; any
            // other arrival uses the scene entry point.
            if (LoadingPanel.lastType == LoadingEventType.Copy || LoadingPanel.lastType == LoadingEventType.EnterArena) {
                player.transform.localPosition = new Vector3(scene.copy_out_x, scene.copy_out_y, scene.copy_out_z);
            } else {
                player.transform.localPosition = new Vector3(scene.entry_x, scene.entry_y, scene.entry_z);
            }

            player.transform.localEulerAngles = Vector3.zero;
            player.transform.Find("body").localEulerAngles = new Vector3(0, 90f, 0f);
            player.AddComponent<PlayerControl>();
            
            // Assumes the main camera's parent carries a WatchPlayerBehaviour.
            Camera.main.transform.parent.GetComponent<WatchPlayerBehaviour>().target = player.transform;

            Game.playerObject = player;
            player.SetActive(true);


            ResourceHelper.Instantiate("prefab/Jiantou", "prefab/Jiantou", (string name, Object jt_res) => {
                GameObject jt = Object.Instantiate(jt_res) as GameObject;
                jt.transform.parent = player.transform;
                jt.transform.localScale = Vector3.one;
                // The arrow sits 2.5 units above the player's origin.
                jt.transform.localPosition = new Vector3(0f, 2.5f, 0f);
            }, true);
        }, true);
        generateTile(scene.id);
    }

    /// <summary>
    /// Same as the arena teardown, minus Player2.
    /// </summary>
    public static void unprepare() {
        Object.Destroy(GameObject.Find("_Npc"));
        Object.Destroy(GameObject.Find("Player"));
        Object.Destroy(GameObject.Find("Stage"));
    }

    void OnGUI() {
        GUI.Label(new Rect(100, 50, 500, 300), Config.error_msg);
    }
}
