using UnityEngine;
using Schemas;

public class CopyPanelAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Dispatch is by GameObject name; unknown names do nothing.
	/// </summary>
	void OnClick () {
		switch (transform.name) {
		case "PanelA":
			CopyPanel.instance.enter ();
			break;
		case "PanelB":
			CopyPanel.instance.quit ();
			break;
		case "CloseButton":
			CopyPanel.instance.quit ();
			break;
		}
	}
	
}
