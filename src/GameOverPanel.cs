/*
 * On activation, loads the tongguan effect and parents it to this panel with zero local position
 * and rotation and the prefab's own scale. After 4 seconds it disables Zone.instance if one exists
 * and loads LoginScene.
 */
using UnityEngine;

public class GameOverPanel : PanelBase {
	public static int round = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void activePanel() {
		base.activePanel ();
		ResourceHelper.Instantiate("effect/tongguan", "effect/tongguan", (name, res) => {
				GameObject obj = Instantiate(res) as GameObject;
				obj.transform.name = "tongguan";
				obj.transform.parent = transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localEulerAngles = Vector3.zero;
				// The scale is copied from the loaded prefab rather than reset, so the effect
				// keeps the size it was authored with.
				obj.transform.localScale = (res as GameObject).transform.localScale;
		});
		Invoke ("close", 4f);
	}

	void close () {
		if(Zone.instance != null)
			Zone.instance.enabled = false;
		Application.LoadLevel ("LoginScene");
	}

	public override void deactivePanel() {
		base.deactivePanel();
	}
}
