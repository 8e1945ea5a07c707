using UnityEngine;

/// <summary>
/// The message box. Callers set the statics (title after or before reset, the rest after it), then
/// open the panel. The select key or ConfirmButton runs the confirm delegate, the quit key or
/// CancelButton the cancel delegate; either closes the box first, so a delegate may open another.
/// </summary>
public class MessagePanel : PanelBase {
	
	public static MessagePanel instance;
	
	public static string title;
	
	public static string confirmButtonTitle;
	
	public static bool hideCancelButton;
	
	public static Vector3 ori_pos;
	
	public static OnButtonClick delegateConfirmButtonClick;
	
	public static OnButtonClick delegateCancelButtonClick;
	
	void Awake(){
		instance=this;
		// The key press that opened the box does not also answer it.
		Game.last_key_ticket=Time.time;
	}
	
	void Update(){
		if(Game.isSelectKeyUp()){
			confirm();
		}else if(Game.isQuitKeyUp()){
			cancel();
		}
	}
	
	public override void activePanel(){
		base.activePanel();
		isModel=true;
		isPersisten=false;
		transform.localPosition=ori_pos;
		setLabelText("Title",title);
		if(!string.IsNullOrEmpty(confirmButtonTitle)){
			setLabelText("ConfirmButton/Label",confirmButtonTitle);
		}
		transform.Find("CancelButton").gameObject.SetActive(!hideCancelButton);
	}
	
	/// <summary>
	/// Clears the delegates and the button settings; the title stays.
	/// </summary>
	public static void reset(){
		delegateConfirmButtonClick=null;
		delegateCancelButtonClick=null;
		confirmButtonTitle=null;
		hideCancelButton=false;
		ori_pos=Vector3.zero;
	}
	
	public void confirm(){
		answer(delegateConfirmButtonClick);
	}
	
	public void cancel(){
		answer(delegateCancelButtonClick);
	}
	
	void answer(OnButtonClick button){
		UIContainer.getInstance().activePanel(transform.name,false,false,true);
		if(button!=null){
			button();
		}
	}
}
