using UnityEngine;

public class EquipMenuPanelAction: MonoBehaviour
{
	public EquipMenuPanelAction ()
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
	/// Maps menu options by name: Option01 equips or unequips, Option02 opens upgrading.
	/// </summary>
	void OnClick()
	{
		switch(this.transform.name)
		{
		case "Option01":
			EquipMenuPanel.instance.equipOrUnequip();
			break;
		case "Option02":
			EquipMenuPanel.instance.qiangHua();
			break;
		}
	}
}
