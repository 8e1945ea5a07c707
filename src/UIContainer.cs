using UnityEngine;

/// <summary>
/// Root of the UI: opens and closes the panels by name. A panel it does not hold is instantiated
/// from panel/&lt;name&gt; under it. A closed panel is destroyed unless it is persistent, so a panel's
/// static instance equals null once it is closed.
/// </summary>
public class UIContainer : MonoBehaviour {
	
	public static UIContainer instance;
	
	/// <summary>
	/// The panels the scene opens first, comma separated.
	/// </summary>
	public string startPanels="";
	
	void Awake(){
		instance=this;
	}
	
	void Start(){
		foreach(string panel in startPanels.Split(',')){
			if(panel!=""){
				activePanel(panel,true);
			}
		}
	}
	
	public static UIContainer getInstance(){
		return instance;
	}
	
	/// <summary>
	/// isModel makes the panel modal. hidden opens it at zero scale, for a panel that shows itself
	/// later; prepareOnly makes sure the panel exists without showing it. The fourth and seventh
	/// flags change nothing.
	/// </summary>
	public void activePanel(string panelName,bool active,bool isModel=false,bool p4=false,bool hidden=false,bool prepareOnly=false,bool p7=false){
		Transform panel=transform.Find(panelName);
		if(!active){
			if(panel==null || !panel.gameObject.activeSelf){
				return;
			}
			PanelBase closing=panel.GetComponent<PanelBase>();
			closing.deactivePanel();
			panel.gameObject.SetActive(false);
			if(!closing.isPersisten){
				panel.name=panelName+"(closed)";
				Destroy(panel.gameObject);
			}
			return;
		}
		
		if(panel==null){
			GameObject go=Instantiate(Resources.Load("panel/"+panelName)) as GameObject;
			go.name=panelName;
			go.transform.parent=transform;
			go.transform.localPosition=Vector3.zero;
			panel=go.transform;
		}
		if(prepareOnly){
			panel.gameObject.SetActive(false);
			return;
		}
		panel.SetAsLastSibling();
		panel.localScale=hidden ? Vector3.zero : Vector3.one;
		panel.gameObject.SetActive(true);
		PanelBase opening=panel.GetComponent<PanelBase>();
		opening.isModel=isModel;
		opening.activePanel();
	}
	
	public bool isPanelActive(string panelName){
		Transform panel=transform.Find(panelName);
		return panel!=null && panel.gameObject.activeSelf;
	}
	
	public bool hasModelPanel(){
		foreach(Transform child in transform){
			PanelBase panel=child.GetComponent<PanelBase>();
			if(panel!=null && panel.isModel && child.gameObject.activeSelf){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Puts the panel above the others.
	/// </summary>
	public void resetPanelDepth(GameObject panel){
		panel.transform.SetAsLastSibling();
	}
}
