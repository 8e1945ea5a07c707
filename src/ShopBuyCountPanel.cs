/*
 * Holds a modal quantity dialog whose result lives in static fields. A caller sets the confirm and
 * cancel callbacks, and the dialog closes itself on either button before running the matching
 * callback. reset puts count back to 1 and clears both callbacks.
 */
using UnityEngine;

//
// 计数输入器设展面板。
//

public class ShopBuyCountPanel : PanelBase
{
	public static ShopBuyCountPanel instance;
	
	// 确认按钮回调
	public static OnButtonClick delegateConfirmButtonClick;
	
	// 取消按钮回调
	public static OnButtonClick delegateCancelButtonClick;
	
	// 计数
	public static int count = 1;
	
	public ShopBuyCountPanel ()
	{

	}
	
	// Use this for initialization
	void Start () 
	{

	}

	void Awake()
	{
		ShopBuyCountPanel.instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	// 激活
	public override void activePanel ()
	{
		base.activePanel ();
		
		this.isModel = true;
		this.isPersisten = false;
	}
	
	// 冻结
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	public void confirm()
	{
		// The input is parsed before the panel closes, so the confirm callback already sees the
		// new count; a non-numeric value throws here.
		ShopBuyCountPanel.count = int.Parse(this.transform.Find("Input").GetComponent<UIInput>().value);
		
		UIContainer.getInstance().activePanel(this.transform.name, false, false, true, false, false, false);
		
		if(ShopBuyCountPanel.delegateConfirmButtonClick != null)
		{
			ShopBuyCountPanel.delegateConfirmButtonClick();
		}
	}
	
	public void cancel()
	{
		UIContainer.getInstance().activePanel(this.transform.name, false, false, true, false, false, false);
		
		if(ShopBuyCountPanel.delegateCancelButtonClick != null)
		{
			ShopBuyCountPanel.delegateCancelButtonClick();
		}
	}
	
	// 重置
	public static void reset()
	{
		ShopBuyCountPanel.count = 1;
		
		delegateCancelButtonClick = null;
		delegateConfirmButtonClick = null;
	}
}
