using UnityEngine;

public class HpPanelItemAction : MonoBehaviour
{
	public Item item;
	public HpPanelItemAction ()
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
	/// Uses the item, then updates the count in place; at 0 the list is rebuilt so the entry
	/// disappears.
	/// </summary>
	void OnClick()
	{
		Game.playerObject.GetComponent<InputPad>().useItem(item);
		if(item.count > 0)
		{
			PanelBase.setLabelText(this.transform, "Label", "x" + item.count);
		}
		else
		{
			HpPanel.instance.initGoods();
		}
	}
}
