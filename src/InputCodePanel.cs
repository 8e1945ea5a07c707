/*
 * Collects a code of up to twelve directional and face-button presses and shows each one as an
 * icon in the Code grid. The code is checked with ActivateCode when the select key is pressed, or
 * automatically at twelve keys. need_input gates editing: it is cleared at twelve keys or after a
 * successful code, and set again by deleting a key or by a failed check. A valid, unused code
 * grants items and gold, saves, and opens a message whose buttons return to ModePanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputCodePanel : PanelBase {
	
	public static InputCodePanel instance;
	
	protected bool need_input = true;
	
	public List<int> keys = new List<int>();
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// While any message box is up, its buttons own the input and this panel reads nothing.
		if(UIContainer.getInstance().isPanelActive("MessagePanel")){
			return ;	
		}
	
		if(need_input){
			// The else-if chain handles at most one key per frame. The number passed to addKey is
			// both the digit in the code and the index into the icon names.
			if(Game.isQuitKeyUp(true))
			{
				MessagePanel.title = "是否放弃输入,返回上一级?";
				MessagePanel.reset();
				MessagePanel.delegateConfirmButtonClick = ()=>{
					close();	
				};
				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
				
			}else if(Game.isSelectKeyUp(true)){
				SoundManager.getInstance().play(UIContainer.getInstance().gameObject,"ui_confirm",false,false,true,1);
				verify();
			}else if(Game.isL1KeyUp()||Game.isL2KeyUp()){
				backKey();
			}else if(Game.isLeftArrow()) {
				addKey(0);
			}else if(Game.isRightArrow()) {
				addKey(1);
			}else if(Game.isUpArrow()) {
				addKey(2);
			}else if(Game.isDownArrow()) {
				addKey(3);
			}else if(Game.isAKeyUp()) {
				addKey(4);
			}else if(Game.isBKeyUp()) {
				addKey(5);
			}else if(Game.isXKeyUp()) {
				addKey(6);
			}else if(Game.isYKeyUp()) {
				addKey(7);
			}
		}else{
			// With editing locked, only the quit key works, and it closes the panel without asking
			// for confirmation.
			if(Game.isQuitKeyUp(true)){
				close();
			}
		}
	}
	
	
	void backKey()
	{
		if(keys.Count == 0){
			return ;	
		}
		
		Transform grid = transform.Find("Code");
		// Items are named by one-based count, so with three keys the newest is Item03. It is
		// destroyed before the count drops.
		DestroyImmediate(grid.Find(string.Format("Item{0:00}",keys.Count)).gameObject);
		keys.RemoveAt(keys.Count-1);
		
		need_input = true;
	}
	
	void addKey(int code)
	{
		if(keys.Count >= 12){
			return ;	
		}
		keys.Add(code);
		
		// Indexed by key code 0 to 7, so this order must match the codes that Update assigns.
		string[] code_names = new string[]{"left","right","up","down","A","B","X","Y"};
		
		GameObject go  = addGameObjectToParent(transform.Find("Code"),"panel/InputCodeItem",string.Format("Item{0:00}",keys.Count));
	
		setSpriteName(go.transform,"Panel/Icon",code_names[code]);
		
		TweenScale tween = go.transform.Find("Panel").gameObject.AddComponent<TweenScale>();
		tween.from = Vector3.zero;
		tween.to = go.transform.Find("Panel").localScale;
		tween.duration = 0.5f;
		tween.ResetToBeginning();
		tween.enabled = true;
		
		transform.Find("Code").GetComponent<UIGrid>().repositionNow = true;
		
		if(keys.Count>=12){
			need_input = false;
			verify();
		}
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		isModel = true;
		isPersisten = false;
		
		setLabelText("TipsLabel",ActivateCode.lastCode);
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	void close()
	{
		UIContainer.getInstance().activePanel(transform.name,false,false,true,false,false,false);
		UIContainer.getInstance().activePanel("ModePanel",true,false,true,false,false,false);
	}
	
	void verify()
	{
		if(ActivateCode.hasUsedCode()){
			setLabelText("TipsLabel",StringUtil.ACTIVE_CODE_HAS_USED);	
		}else{
			System.String code = System.String.Empty;
			for(int i=0;i<keys.Count;i++){
				// Each key adds its single digit, so the presses left, up, up, A give the string
				// 0224.
				code += keys[i].ToString();
			}
			if(ActivateCode.useCode(code)){
				setLabelText("TipsLabel",StringUtil.ACTIVE_CODE_USED);
					
				Bag.updateCount(ItemType.Hp,5);
				Bag.updateCount(ItemType.Mp,3);
				Bag.gold+=1000;
				
				Config.saveFile();
				need_input = false;
				
				MessagePanel.title = "校验成功，获得丰厚礼包";
				MessagePanel.reset();
				MessagePanel.delegateCancelButtonClick = ()=>{
					close();	
				};
				MessagePanel.delegateConfirmButtonClick = ()=>{
					close();	
				};
				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
				
				
			}else{
				need_input = true;
				
				setLabelText("TipsLabel",StringUtil.ACTIVE_CODE_INCORRECT);
			}
			
		}
		
		// The tip label is shown and its fade restarted whatever the outcome.
		transform.Find("TipsLabel").gameObject.SetActive(true);
		transform.Find("TipsLabel").GetComponent<TweenAlpha>().ResetToBeginning();
		transform.Find("TipsLabel").GetComponent<TweenAlpha>().enabled = true;
	}
	
	
}
