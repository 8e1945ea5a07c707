/*
 * Shows a small pop-up menu for one equipment item at the last touch point, with one option to
 * equip or unequip and one to upgrade. The caller must set the static equip before activation,
 * since activePanel reads its id and flag and actionQiangHua hands it on. Each option runs its
 * action 0.1 s after the click through Invoke. Each action ends by calling OnClick, which closes
 * this panel through UIContainer under its own object name.
 */
using UnityEngine;

public class EquipMenuPanel : PanelBase
{
	public static EquipMenuPanel instance;
	public static Equip equip;
	
	public EquipMenuPanel ()
	{

	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void Awake()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		
		// Turns the last touch position into a world point using the origin of the current UI
		// camera's ray, then forces z to 0 so the menu lies in the UI plane.
		this.transform.position = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin;
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
		
		// equip.id is held as a string and parsed here for the config lookup, so a non-numeric id
		// throws.
		Schemas.EquipConfigEquip config = EquipConfig.getInstance().findById(int.Parse(equip.id));
		
		if(equip.equip)
		{
			setLabelText("Grid/Option01/Label", "卸下");
		}
		else
		{
			setLabelText("Grid/Option01/Label", "装备");
		}
		
		// Only config type 3 can be upgraded; others get a greyed, unclickable option, and type 3
		// gets it back.
		if(config.type != 3)
		{
			this.transform.Find("Grid/Option02/Label").GetComponent<UILabel>().color = Color.gray;
			this.transform.Find("Grid/Option02").collider.enabled = false;
		}
		else
		{
			this.transform.Find("Grid/Option02/Label").GetComponent<UILabel>().color = Color.white;
			this.transform.Find("Grid/Option02").collider.enabled = true;
		}
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	void actionEquipOrUnequip()
	{
		ShopPanel.instance.buyEquip(false);
		OnClick();
	}
	
	void actionQiangHua()
	{
		QiangHuaPanel.equip = equip;
		UIContainer.getInstance().activePanel("QiangHuaPanel", true, true, true, false, false, false);
		
		OnClick();
	}
	
	public void equipOrUnequip()
	{
		Invoke("actionEquipOrUnequip", 0.1f);
	}
	
	public void qiangHua()
	{
		Invoke("actionQiangHua", 0.1f);
	}
	
	public void OnClick()
	{
		UIContainer.getInstance().activePanel(this.transform.name, false, false, true, false, false, false);
	}
}
