using UnityEngine;

public class EnterPanelAction : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// A and B buttons either enter the game or exit it.
	/// </summary>
	void OnClick(){
		switch(transform.name){
		case "PanelA":
			EnterPanel.instance.enter();
			break;
		
		case "PanelB":
			Game.exitGame();
			break;
		}
	}
}
