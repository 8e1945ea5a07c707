/*
 * Runs a fixed loading animation, then hands off to the destination chosen through the static type
 * field. activePanel starts two coroutines: one changes the cover picture every second, and the
 * other fills the progress bar in about a second. After the bar fills, the second coroutine swaps
 * panels by type and calls Zone.prepare or Arena.prepare. Endless mode picks its own stage, but
 * for the other stage types, tollgate and tollgateStage must be set before the panel opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Schemas;
public class LoadingPanel :PanelBase {

	public static LoadingPanel instance;
	
	
	public static string scene_id = "0";
	
	public static LoadingEventType type;
	
	public static TollgateConfigTollgate tollgate;
	
	public static TollgateConfigTollgateStage tollgateStage;
	
	public static LoadingEventType lastType;
	
	// Use this for initialization
	void Start () {
		MusicManager.prepare();	
	}
	
	void Awake()
	{
		instance = this;	
	}

	public static int cover_idx = 0;
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		StartCoroutine(actionForward());
		StartCoroutine(actionChangeCover());
		
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	protected IEnumerator actionChangeCover()
	{
		while(true){
			// cover_idx is static, so the cycle resumes where the last showing stopped; from 2 it
			// shows loading/3 and wraps back to 0.
			setTexture("Panel/Cover","loading/"+(cover_idx+1));
			cover_idx = (cover_idx+1)%3;
			yield return new WaitForSeconds(1f);
		}
	}
	
	protected IEnumerator actionForward()
	{
		
		UISlider slider = transform.Find("Progress Bar").GetComponent<UISlider>();
		slider.value = 0;
		// Steps of 0.1 every 0.1 seconds take about ten iterations to reach 1.
		while(slider.value<1){
			slider.value+=0.1f;
			yield return new WaitForSeconds(0.1f);	
		}
		
		
		if(type == LoadingEventType.EnterHome || type == LoadingEventType.EnterTollgate || type == LoadingEventType.EnterCopy){
			UIContainer.getInstance().activePanel("CopyGoPanel",false,false,true,false,false,false);	
			UIContainer.getInstance().activePanel("ShopPanel",true,false,true,false,true,false);	
			
			yield return new WaitForEndOfFrame();
			// The startup panel only shows when entering the tollgate's first stage.
			if(tollgate.stage[0].id == tollgateStage.id){
				UIContainer.getInstance().activePanel("StartupPanel",true,false,true,false,false,false);	
			}
			UIContainer.getInstance().activePanel("LoadingPanel",false,false,true,false,false,false);	
			
			Zone.prepare(tollgate,tollgateStage);
			
			
			
			if(EasyJoyStickController.instance!=null){
				EasyJoyStickController.instance.gameObject.SetActive(true);			   
			}
		}else if(type == LoadingEventType.EnterArena){
			yield return new WaitForEndOfFrame();
			UIContainer.getInstance().activePanel("StartupPanel",true,false,true,false,false,false);	
			UIContainer.getInstance().activePanel("LoadingPanel",false,false,true,false,false,false);	
			
			Arena.prepare();
		}else if(type == LoadingEventType.EnterEndless){
			
			Game.initPlayer();
			Game.initPlayer2();
			
			UIContainer.getInstance().activePanel("CopyGoPanel",false,false,true,false,false,false);	
			
			yield return new WaitForEndOfFrame();
			
			// Endless mode always starts at the first stage of the first entry in copy list 2.
			List<CopyConfigCopy> copy_list = CopyConfig.getCopyConfigList(2);
			tollgate = TollgateConfig.findById(copy_list[0].id.ToString());
			tollgateStage = tollgate.stage[0];
			
			if(tollgate.stage[0].id == tollgateStage.id){
				UIContainer.getInstance().activePanel("StartupPanel",true,false,true,false,false,false);	
			}
			UIContainer.getInstance().activePanel("LoadingPanel",false,false,true,false,false,false);	
			
			Zone.prepare(tollgate,tollgateStage);
		}
	}
}
