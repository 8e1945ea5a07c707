/*
 * Drives the mode menu with three entries, List/Mode1 to Mode3, mapped to challenge, endless and
 * versus play. Arrow keys cycle the highlighted entry through select, which sets current_mode,
 * while the shoulder keys open the shop or the code panel. Confirming runs actionEnter, which
 * shrinks and fades every entry, then zooms the chosen one in and calls finish. finish turns
 * current_mode into Game.playerType and Game.gameMode before opening SelectCharacterPanel.
 * need_input blocks keys from the start of that animation until the panel opens again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModePanel : PanelBase {

	public static ModePanel instance;
	
	protected int current_mode;

	protected bool need_input=true;
	void Start () {
	
	}
	
	void Awake(){
		instance=this;
	}
	
	public  void quit(){
		UIContainer.getInstance().activePanel(transform.name,false);
		UIContainer.getInstance().activePanel("EnterPanel",true);
	}
	
	public  void enter(){
		SoundManager.getInstance().play(UIContainer.getInstance().gameObject,"ui_confirm",false,false,true);
		StartCoroutine(actionEnter());
	}
	
	public void enterShop(){
		// The shop is told to reopen this panel when it closes, so the callback is set before the
		// shop is shown.
		ShopPanel.onClose=delegate(){
			UIContainer.getInstance().activePanel("ModePanel",true);
		};
		UIContainer.getInstance().activePanel("ShopPanel",true);
		UIContainer.getInstance().activePanel(transform.name,false);
	}
	
	public void enterCode(){
		UIContainer.getInstance().activePanel("InputCodePanel",true);
		UIContainer.getInstance().activePanel(transform.name,false);
	}
	
	// Update is called once per frame
	void Update () {
		// Cleared by actionEnter so keys pressed during the exit animation cannot select or enter
		// again; set again when the panel opens.
		if(!need_input){
			return;
		}
		
		if(Game.isQuitKeyUp()){
			quit();
	    }else if(Game.isSelectKeyUp()){
			enter();
		}
		
		if(Game.isLeftArrow()){
			// Indices wrap across the three entries: left from 0 gives 2, right from 2 gives 0.
			int index=current_mode-1;
			if(index<0){
				index=2;
			}
			select(index);
		}else if(Game.isRightArrow()){
			int index=current_mode+1;
			if(index>2){
				index=0;
			}
			select(index);
		}else if(Game.isL1KeyUp() || Game.isL2KeyUp()){
			enterShop();
		}else if(Game.isR1KeyUp() || Game.isR2KeyUp()){
		    enterCode();
        }
	}
	
	public override void activePanel(){
		base.activePanel();
		current_mode=0;
		need_input=true;
		Zone.gold=0;
		// When a finished run has set Game.pass, finish is called right away, which closes this
		// panel and opens character selection with current_mode already reset to 0, challenge
		// mode.
		if(Game.pass){
			finish();
		}
		
		select(0);
		
	}
	
	public override void deactivePanel(){
		base.deactivePanel();
	}
	
	public void select(int sel){
		string[] names=new string[3];
		names[0]="adventurous";
		names[1]="endless";
		names[2]="fight";
		
		// The chosen entry gets its _normal sprite and an alpha pulsing between 0.5 and 1 every
		// 0.8s at full scale; each other entry gets its _press sprite, a stopped tween, full alpha
		// and 0.9 scale.
		setSpriteName(transform,"List/Mode"+(sel+1),names[sel]+"_normal");
		for(int i=0;i<transform.Find("List").childCount;i++){
			if(sel==i){
				continue;
			}
			Transform trans=transform.Find("List/Mode"+(i+1));
			setSpriteName(transform,"List/Mode"+(i+1),names[i]+"_press");
			TweenAlpha anim=trans.GetComponent<TweenAlpha>();
			if(anim!=null){
				anim.enabled=false;
			}
			trans.GetComponent<UISprite>().alpha=1;
			trans.localScale=Vector3.one*0.9f;
		}
		
		current_mode=sel;
		Transform mode=transform.Find("List/Mode"+(current_mode+1));
		TweenAlpha mode_anim=mode.GetComponent<TweenAlpha>();
		if(mode_anim==null){
			mode_anim=mode.gameObject.AddComponent<TweenAlpha>();
		}
		
		mode_anim.from=0.5f;
		mode_anim.to=1f;
		mode_anim.duration=0.8f;
		mode_anim.style=UITweener.Style.PingPong;
		mode_anim.enabled=true;
		mode.localScale=Vector3.one;
		
		SoundManager.getInstance().play(UIContainer.getInstance().gameObject,"ui_option",false,false,true);
	}
	
	public IEnumerator actionEnter(){
		need_input=false;
		Transform mode=transform.Find("List/Mode"+(current_mode+1));
		
		for(int i=0;i<transform.Find("List").childCount;i++){
			Transform mode1=transform.Find("List/Mode"+(i+1));
			TweenScale scale=mode1.gameObject.GetComponent<TweenScale>();
			if(scale==null){
				scale=mode1.gameObject.AddComponent<TweenScale>();
			}
			scale.from=mode1.transform.localScale;
			scale.to=Vector3.zero;
			scale.duration=0.3f;
			scale.enabled=true;
			
			TweenAlpha mode1_alpha=mode1.GetComponent<TweenAlpha>();
			if(mode1_alpha==null){
				mode1_alpha=mode1.gameObject.AddComponent<TweenAlpha>();
			}
			mode1_alpha.from=1;
			mode1_alpha.to=0;
			mode1_alpha.duration=0.3f;
			mode1_alpha.enabled=true;
		}
		
		
		yield return new WaitForSeconds(0.5f);
		
		mode.transform.localPosition=Vector3.zero;
		
		// No null check is needed here, because the loop above added a TweenScale and a TweenAlpha
		// to every entry, this one included.
		TweenScale scale1=mode.GetComponent<TweenScale>();
		// After the shrink this scale starts at about zero and grows to 1.3 over 0.8s, while the
		// entry fades in once over 0.6s.
		scale1.from=mode.localScale;
		scale1.to=Vector3.one*1.3f;
		scale1.duration=0.8f;
		scale1.enabled=true;
		scale1.ResetToBeginning();
		scale1.callWhenFinished="finish";
		scale1.eventReceiver=gameObject;
		
		TweenAlpha alpha=mode.GetComponent<TweenAlpha>();
		alpha.from=0;
		alpha.to=1;
		alpha.duration=0.6f;
		alpha.style=UITweener.Style.Once;
		alpha.ResetToBeginning();
		alpha.enabled=true;
		Invoke("finish",1.5f);
	}
	
	public void finish(){
		UIContainer.getInstance().activePanel(transform.name,false);
		switch(current_mode){
		case 0:
			Game.playerType=GamePlayerType.P1;
			Game.gameMode=GameModeType.Challege;
			break;
		
		case 1:
			Game.playerType=GamePlayerType.P1;
			Game.gameMode=GameModeType.Endless;
			break;
			
		case 2:
			Game.playerType=GamePlayerType.vs;
			Game.gameMode=GameModeType.Vs;
			Arena.win1p=0;
			Arena.win2p=0;
			break;
		}
		
		CopyPanel.selected=0;
		UIContainer.getInstance().activePanel("SelectCharacterPanel",true);
	}
}
