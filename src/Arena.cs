/*
 * Sets up and runs a two-player arena match. prepare picks a random arena config, builds the tile
 * grid, and loads the stage and both player prefabs. The stage object receives the Arena
 * component, and from then on Unity drives it. Start plays music, shows the countdown panel, then
 * polls checkResult once a second to record a winner or regenerate both fighters. Update opens the
 * pause menu and disables the component until one of the menu callbacks re-enables it. unprepare
 * destroys the objects prepare created, found by the names it gave them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Schemas;

public class Arena : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened Arena, which is the one added
    /// to the stage in prepare.
    /// </summary>
    public static Arena instance = null;

    IEnumerator Start() {
        //unload
        Resources.UnloadUnusedAssets();
        MusicManager.getInstance().play("arena_bg",true,0.3f);
        UIContainer.getInstance().activePanel("ArenaCountPanel", true, false, true, false, false, false);

        yield return new WaitForSeconds(4f);
        // Runs after the 4 s wait, so the first check comes 6 s after Start begins and then once
        // every second.
        InvokeRepeating("checkResult", 2, 1f);
        
    }

    void Awake() {
        instance = this;
    }

    void checkResult() {
        // Player 1 is tested first, so if both hp values reach zero in the same tick the win is
        // credited to 2P.
        if (Game.playerObject.GetComponent<BaseControl>().hp <= 0) {
            win2p++;
            // The first two arguments are swapped between the two branches; the trailing numbers
            // are the same in both.
            ArenaPanel.challengeResult("1", "0", "1P" , "2P", 2, 0);
            // CancelInvoke stops every pending Invoke on this component, which ends both result
            // checking and the per-second regeneration once a winner is known.
            CancelInvoke();
        } else if (Game.player2Object.GetComponent<BaseControl>().hp <= 0) {
            win1p++;
            ArenaPanel.challengeResult("0", "1", "1P" , "2P", 2, 0);
            CancelInvoke();
        }
        else { 
            // While both are alive, each living player gains angry_added rage and 1 + mp_added
            // mana per tick; with mp_added = 2, that is 3 mana every second.
            if(Game.playerObject != null && Game.playerObject.GetComponent<PlayerControl>().hp > 0){
                PlayerControl pc = Game.playerObject.GetComponent<PlayerControl>();
                pc.angry += pc.angry_added;
                pc.addMp(1 + pc.mp_added);
            }

            if(Game.player2Object!=null && Game.player2Object.GetComponent<PlayerControl>().hp > 0){
                PlayerControl pc2 = Game.player2Object.GetComponent<PlayerControl>();
                pc2.angry += pc2.angry_added;
                pc2.addMp(1 + pc2.mp_added);
            }
        }
    }

    /// <summary>
    /// The win counters are static, so they survive the ArenaScene reload from the pause menu and
    /// keep adding up across matches.
    /// </summary>
    public static int win1p;
    public static int win2p;

    float start_time;
    

    void OnDestroy(){
        
    }

    // Update is called once per frame
    void Update() {

        // The six callbacks are reassigned on every press before the pause panel opens. Disabling
        // this component stops Update, so the key cannot be handled again until a callback that
        // returns to play sets enabled back to true.
        if (Game.isQuitKeyUp(true)) {
            PausePanel.option1Button = () => {
                this.enabled = true;
            };
            //装备
            PausePanel.option2Button = () => {
                // onClose is set before the shop opens. On close it refreshes the selected count,
                // re-applies face equipment to each existing player, updates gold and resumes.
                ShopPanel.onClose = () => {
                    HpPanel.instance.updatePlayersSelectedCount();
                    if(Game.playerObject != null){
                        Bag.equipFace(Game.playerObject.GetComponent<PlayerControl>());
                    }

                    if(Game.player2Object != null){
                        Bag.equipFace(Game.player2Object.GetComponent<PlayerControl>());
                    }
                    HpPanel.instance.updateGold();
                    this.enabled = true;
                };

                //卸载玩家身上的所有装备
                //如果玩家身上有GhostAction组件  销毁GhostAction组件
                if(Game.playerObject != null){
                    // Before the shop opens, every item equipped for player 1's vocation is
                    // unequipped.
                    Equip[] equips = Bag.findEquipEquipedByCareer(Game.player.getVocation());
                    for(int i = 0; i < equips.Length; i++){
                        Bag.unequip(equips[i], Game.playerObject.GetComponent<PlayerControl>());
                    }

                    if(Game.playerObject.GetComponent<GhostAction>() != null){
                        // DestroyImmediate removes the component at once rather than at the end of
                        // the frame, so it is already gone when the shop panel opens.
                        GameObject.DestroyImmediate(Game.playerObject.GetComponent<GhostAction>());
                    }
                }

                if(Game.player2Object != null)
                {
                    Equip[] equips2 = Bag.findEquipEquipedByCareer(Game.player2.getVocation());
                    
                    for (int i = 0; i < equips2.Length; i++) {
                        Bag.unequip(equips2[i], Game.player2Object.GetComponent<PlayerControl>());
                    }

                    if(Game.player2Object.GetComponent<GhostAction>() != null){
                        GameObject.DestroyImmediate(Game.player2Object.GetComponent<GhostAction>());
                    }
                }
                UIContainer.getInstance().activePanel("ShopPanel", true, false, true, false, false, false);
            };
            //挑战
            PausePanel.option3Button = () => {
                // Reloading the arena scene starts a new match, while the static win counters
                // carry over.
                Application.LoadLevel("ArenaScene");
            };
            //返回主界面
            PausePanel.option4Button = () => {
                Application.LoadLevel("LoginScene");
            };

            //设置
            PausePanel.option5Button = () => {
                //加载设置面板
                SettingPanel.closeDelegate = () => {
                    this.enabled = true;
                };
                UIContainer.getInstance().activePanel("SettingPanel", true, true, true, false, false, false);
            };

            //退出游戏
            PausePanel.option6Button = () => {
                // Prompt text shown before quitting the game.
                MessagePanel.title = "是否确认退出游戏?";
                MessagePanel.reset();
                MessagePanel.delegateConfirmButtonClick = () => {
                    Game.exitGame();
                };
                MessagePanel.delegateCancelButtonClick = () => {
                    this.enabled = true;
                };
                UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
            };

            UIContainer.getInstance().activePanel("PausePanel", true, false, true, false, false, false);
            this.enabled = false;
        }
    }

    public static void prepare() {
        Schemas.TollgateConfigTollgate tollgateRaw;
        Schemas.TollgateConfigTollgateStage stageRaw;
        // Random.Range with integers excludes the upper bound; with 4 configs the index is 0 to 3,
        // so every entry can be chosen.
        List<CopyConfigCopy> copyRaws = CopyConfig.getCopyConfigList(3);
        CopyConfigCopy copyRaw = copyRaws[UnityEngine.Random.Range(0, copyRaws.Count)];
        tollgateRaw = TollgateConfig.findById(copyRaw.id.ToString());
        // Only the first stage of the chosen tollgate is used for the arena.
        stageRaw = tollgateRaw.stage[0];
        Schemas.SceneMap scene = SceneMapConfig.findById(stageRaw.id.ToString());
        // The tile grid is built from the same scene id as the stage model loaded next.
        Scene.generateTile(scene.id);
        ResourceHelper.Instantiate("stages/" + scene.model, "stages/" + scene.model, (string objname, Object res) => {
            GameObject stageObj = Object.Instantiate(res) as GameObject;
            stageObj.name = "Stage";
            stageObj.transform.localScale = (res as GameObject).transform.localScale;
            stageObj.transform.localPosition = Vector3.zero;
            // Adding Arena here is what triggers Awake and Start, so match logic begins only once
            // the stage exists.
            stageObj.AddComponent<Arena>();
        }, true);

        //player 1
        ResourceHelper.Instantiate(Game.getPrefabFromCareer(Game.player.getVocation()), Game.getPrefabFromCareer(Game.player.getVocation()), (string objname, Object res) => {
            // initPlayer runs before the prefab is instantiated.
            Game.initPlayer();

            GameObject player = Object.Instantiate(res) as GameObject;
            player.name = "Player";

            player.transform.localScale = Vector3.one;
            
            // The players spawn 8 units apart: P1 at x = -4, P2 at x = 4.
            player.transform.localPosition = new Vector3(-4f, 0f, 0f);
            player.transform.localEulerAngles = Vector3.zero;
            player.transform.Find("body").localEulerAngles = new Vector3(0, 90f, 0f);

            PlayerControl pc = player.AddComponent<PlayerControl>();
            pc.playerType = GamePlayerType.P1;

            // checkResult and Update reach player 1 through Game.playerObject, which is set here.
            Game.playerObject = player;
            player.SetActive(true);
            Bag.equipFace(pc);
            ResourceHelper.Instantiate("effect/jiaodiguangquan", "effect/jiaodiguangquan", (string name, Object round_res) => {
                GameObject round = Object.Instantiate(round_res) as GameObject;
                round.transform.parent = player.transform;
                round.transform.localScale = (round_res as GameObject).transform.localScale;
                round.transform.localPosition = new Vector3(0f, 0f, 0f);
                round.transform.localEulerAngles = (round_res as GameObject).transform.localEulerAngles;
                // Player 1's ground ring is tinted red and player 2's blue, telling the two
                // fighters apart.
                round.renderer.material.SetColor("_TintColor", Color.red);
            }, true);
        }, true);

        //player 2
        ResourceHelper.Instantiate(Game.getPrefabFromCareer(Game.player2.getVocation()), Game.getPrefabFromCareer(Game.player2.getVocation()), (string objname, Object res) => {
            Game.initPlayer2();

            GameObject player = Object.Instantiate(res) as GameObject;
            player.name = "Player2";

            player.transform.localScale = new Vector3(1f, 1f, 1f);
            
            player.transform.localEulerAngles = Vector3.zero;
            player.transform.localPosition = new Vector3(4f, 0, 0f);
            player.transform.localEulerAngles = Vector3.zero;
            player.transform.Find("body").localEulerAngles = new Vector3(0f, 90f, 0f);

            // Unlike player 1, the global reference is set before the PlayerControl is added.
            Game.player2Object = player;
            PlayerControl pc = player.AddComponent<PlayerControl>();
            pc.playerType = GamePlayerType.P2;
            player.SetActive(true);
            // Called after SetActive, and before the face equipment is applied.
            pc.changeOriToLeft();         
            Bag.equipFace(pc);

            ResourceHelper.Instantiate("effect/jiaodiguangquan", "effect/jiaodiguangquan", (string name, Object round_res) => {
                GameObject round = Object.Instantiate(round_res) as GameObject;
                round.transform.parent = player.transform;
                round.transform.localScale = (round_res as GameObject).transform.localScale;
                round.transform.localPosition = new Vector3(0f, 0f, 0f);
                round.transform.localEulerAngles = (round_res as GameObject).transform.localEulerAngles;
                round.renderer.material.SetColor("_TintColor", Color.blue);
            }, true);

            // The HP panel is refreshed only in player 2's callback.
            HpPanel.instance.updateOwnerHp();

            //让摄像机镜头同时对准两个玩家
            Camera.main.transform.parent.gameObject.AddComponent<Watch2PlayersBehaviour>();
        }, true);
        
    }

    public static void unprepare() {
        // The names match those given in prepare ("Player", "Player2", "Stage"). Destroying Stage
        // also removes the Arena component attached to it.
        Object.Destroy(GameObject.Find("_Npc"));
        Object.Destroy(GameObject.Find("Player"));
        Object.Destroy(GameObject.Find("Player2"));
        Object.Destroy(GameObject.Find("Stage"));
    }

}
