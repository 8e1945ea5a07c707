using UnityEngine;

public class QiangHuaPanelAction: MonoBehaviour
{	
	public QiangHuaPanelAction ()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Maps buttons by object name.
	/// </summary>
	void OnClick()
	{
		switch(this.transform.name)
		{
		case "CloseButton":
			// Closes the panel; deactivePanel refreshes the shop list.
			UIContainer.getInstance().activePanel("QiangHuaPanel", false, false, true, false, false, false);
			break;
        case "QiangHuaButton":
            QiangHuaPanel.instance.qianghua();
            break;
		}
	}
}
