/*
 * Shows either the Left or the Right child, chosen by the static isToLeft flag, then asks
 * UIContainer to switch this panel off after 3 seconds.
 */
using UnityEngine;

public class CopyGoPanel : PanelBase {
	public static bool isToLeft = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void activePanel() {
		base.activePanel();
		isModel = false;
		isPersisten = false;
		if (isToLeft) {
			transform.Find ("Left").gameObject.SetActive (true);
			transform.Find ("Right").gameObject.SetActive (false);
		} else {
			transform.Find ("Left").gameObject.SetActive (false);
			transform.Find ("Right").gameObject.SetActive (true);
		}
		Invoke ("close", 3f);
	}

	void close () {
		UIContainer.getInstance().activePanel(name, false, false, true, false, false, false);
	}

	public override void deactivePanel() {
		base.deactivePanel();
		// The flag goes back to false, so the next activation shows Right unless a caller sets it
		// first.
		isToLeft = false;
	}
}
