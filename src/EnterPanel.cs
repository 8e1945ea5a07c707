/*
 * Runs the title screen: on start it assigns the two player ids, starts the menu music and loads
 * the game's configuration tables. Each time the panel opens, it clears the model holders,
 * schedules the spark and logo effects, and unlocks input about two seconds later. Escape quits,
 * while the select key or a click hands over to ModePanel through enter, after which deactivePanel
 * grows and fades the logo away.
 */
using UnityEngine;

public class EnterPanel : PanelBase {

	public bool need_input=false;
	
	/// <summary>
	/// Set in Awake, which runs before any Start, so click handlers such as EnterPanelAction can
	/// reach this panel.
	/// </summary>
	public static EnterPanel instance;
	
	void Start () {
		Game.player.setId(0);
		Game.player2.setId(1);

		MusicManager.prepare();
		
		MusicManager.getInstance().play("login_bg2",true,0.3f);
		NpcConfig.loadFromLocal();
		MonsterConfig.loadFromLocal();
		TollgateConfig.loadFromLocal();
		SceneConfig.loadFromLocal();
		CopyConfig.loadFromLocal();
		SceneMapConfig.loadFromLocal();
		SkillConfig.loadSkill("/skill.xml");
	}
	
	void Awake(){
		instance=this;
	}
	
	void Update () {
		if(!need_input){
			return;
		}
		// No input is read while a message box is open, so its keys answer the box alone.
		if(UIContainer.getInstance().isPanelActive("MessagePanel")){
			return ;
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			GameObject logo=GameObject.Find("logo");
			if(logo!=null){
				DestroyImmediate(logo);
			}
			Game.exitGame();
		}else if(Game.isSelectKeyUp()){
			SoundManager.getInstance().play(UIContainer.getInstance().gameObject,"ui_confirm",false,false,false);
			// The 1s delay lets the confirm sound play out first; no second press is read meanwhile.
			need_input=false;
			Invoke("enter",1);
		}
	}
	
	public override void activePanel(){
		base.activePanel();
		Application.runInBackground=true;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		PanelBase.clearGameObjects(GameObject.Find("Model").transform);
		PanelBase.clearGameObjects(GameObject.Find("Model1").transform);
		PanelBase.clearGameObjects(GameObject.Find("Model2").transform);
		
		
		setLabelText("VersionLabel","欢迎进入铠甲勇士拿瓦 v"+Config.version);
		isModel=true;
		isPersisten=false;
		// This 0.95s delay plus the 1s wait in actionSpark means input opens about 1.95s after
		// activation.
		Invoke("actionSpark",1-0.05f);
		Config.loadFile();
	}
	
	void actionSpark(){
		Invoke("actionFinish",1);
		ResourceHelper.Instantiate("effect/spark_effect","effect/spark_effect",delegate(string name,Object res){
			GameObject effect=Instantiate(res) as GameObject;
			// The names "spark" and "logo" are how Update and deactivePanel later find these
			// effects with GameObject.Find.
			effect.transform.name="spark";
			effect.transform.localPosition=(res as GameObject).transform.localPosition;
			effect.transform.localScale=Vector3.one;
			effect.transform.localEulerAngles=(res as GameObject).transform.localEulerAngles;
		},
		true);
		
		ResourceHelper.Instantiate("effect/logo_effect","effect/logo_effect",delegate(string name,Object res){
			GameObject effect=Instantiate(res) as GameObject;
			effect.transform.name="logo";
			effect.transform.localPosition=(res as GameObject).transform.localPosition;
			effect.transform.localScale=Vector3.one;
			effect.transform.localEulerAngles=Vector3.zero;
		},
		true);
	}
	
	void actionFinish(){
		need_input=true;
	}
	
	void OnClick(){
		// Clicks are ignored until actionFinish has run, matching the keyboard gate in Update.
		if(need_input){
			enter();
		}
	}
	
	public override void deactivePanel(){
		base.deactivePanel();
		GameObject logo=GameObject.Find("logo");
		if(logo!=null){
			TweenScale ts=logo.GetComponent<TweenScale>();
			if(ts==null){
				ts=logo.AddComponent<TweenScale>();
			}
			
			// The logo grows from 1 to 1.4 times over 1s while its fire/LOGO sprite fades to 0,
			// and the same object is destroyed after that second.
			ts.from=Vector3.one;
			ts.to=Vector3.one*1.4f;
			ts.duration=1;
			ts.ResetToBeginning();
			ts.enabled=true;
			ts.callWhenFinished="finishSparkle";
			ts.eventReceiver=gameObject;
			DelayDestroyObjectAction delayDestroy=logo.AddComponent<DelayDestroyObjectAction>();
			delayDestroy.duration=1;
			delayDestroy.enable();
			SpriteAlphaAction alpha=logo.transform.Find("fire/LOGO").gameObject.AddComponent<SpriteAlphaAction>();
			alpha.to=0;
			alpha.duration=1;
			alpha.enable();
		}
		
		GameObject spark=GameObject.Find("spark");
		if(spark!=null){
			Destroy(spark);
		}
	}
	
	public void enter(){
		need_input=false;
		
		Game.playerType=GamePlayerType.P1;
		LoadingPanel.type=LoadingEventType.EnterCopy;
		Game.gameMode=GameModeType.Challege;
		// Clearing Game.pass matters because ModePanel.activePanel skips straight to its finish
		// step when the flag is set.
		Game.pass=false;
		Game.hasFinishAll=false;
		UIContainer.getInstance().activePanel(transform.name,false);
		UIContainer.getInstance().activePanel("ModePanel",true);
		
	}
	
	void OnGUI(){
	}
	
}
