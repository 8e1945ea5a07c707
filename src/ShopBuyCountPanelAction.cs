using UnityEngine;

public class ShopBuyCountPanelAction: MonoBehaviour
{
	public ShopBuyCountPanelAction ()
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
	/// Routes the two buttons by object name.
	/// </summary>
	void OnClick()
	{
		switch(this.transform.name)
		{
		case "CancelButton":
			ShopBuyCountPanel.instance.cancel ();
			break;
        case "ConfirmButton":
            ShopBuyCountPanel.instance.confirm();
            break;
		}
	}
}
