/*
 * Routes a click on a child of the one-player character panel by the object's name. PanelA and
 * Enter enter, and PanelB and CloseButton quit.
 */
using UnityEngine;
using Schemas;

public class SelectCharacterPanel1PPanelAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick () {
		switch (transform.name) {
		case "PanelA":
			SelectCharacterPanel1PPanel.instance.enter ();
			break;
		case "PanelB":
			SelectCharacterPanel1PPanel.instance.quit ();
			break;
		case "Enter":
			SelectCharacterPanel1PPanel.instance.enter ();
			break;
		case "CloseButton":
			SelectCharacterPanel1PPanel.instance.quit ();
			break;
		default:
			if(transform.name.StartsWith("CharacterListItem")) {
				// The text after the prefix is parsed as the index, so "CharacterListItem03"
				// selects 3.
				int selidx = int.Parse(transform.name.Substring("CharacterListItem".Length));
				SelectCharacterPanel1PPanel.instance.selectPlayer(selidx);
			}
			break;
		}
	}
	
}
