using UnityEngine;

public class CopyFinishAllPanel : PanelBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The all-clear screen always returns to login 5 s after it appears.
	/// </summary>
	public override void activePanel() {
		base.activePanel();
		Invoke ("finish", 5f);
	}

	public override void deactivePanel() {
		base.deactivePanel ();
	}

	void finish () {
		Application.LoadLevel("LoginScene");
	}
}
