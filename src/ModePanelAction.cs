/*
 * Routes clicks on the mode menu's on-screen buttons, matched by the clicked object's name, to the
 * ModePanel instance or, for R2Tips, to the settings panel.
 */
using UnityEngine;

public class ModePanelAction : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnClick(){
		switch(transform.name){
		case "L1Tips":
			ModePanel.instance.enterShop();
			break;
			
		case "R1Tips":
			ModePanel.instance.enterCode();
			break;
			
		case "R2Tips":
			UIContainer.getInstance().activePanel("SettingPanel",true,true);
			break;
		case "PanelA":
			ModePanel.instance.enter();
			break;
		case "PanelB":
			ModePanel.instance.quit();
			break;
			
		// Clicking Mode1 or Mode2 selects that entry and confirms it in one step.
		case "Mode1":
			ModePanel.instance.select(0);
			ModePanel.instance.enter();
			break;
			
		case "Mode2":
			ModePanel.instance.select(1);
			ModePanel.instance.enter();
			break;
			
		case "Mode3":
			ModePanel.instance.select(2);
			break;
		}
	}
}
