using UnityEngine;

public class MessagePanelAction : MonoBehaviour {
	
	/// <summary>
	/// The box's two buttons, by object name.
	/// </summary>
	void OnClick(){
		switch(transform.name){
		case "ConfirmButton":
			MessagePanel.instance.confirm();
			break;
		case "CancelButton":
			MessagePanel.instance.cancel();
			break;
		}
	}
}
