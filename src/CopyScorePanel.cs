/*
 * Fills the stage score screen from static statistics set before it opens. It grades the clearance
 * time into a rank sprite and a gold reward. After five seconds it either shows GameOverPanel or
 * returns to SelectCopyScene.
 */
using UnityEngine;

public class CopyScorePanel : PanelBase {

	public static CopyScorePanel instance;
	
	public static float mfcontinuSkillRote;
	public static int mIhightDoubleHit;
	public static int mIclearanceTime;
	
	// Use this for initialization
	void Awake() 
	{
		instance = this;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		
		initPanel(1000,3);
			
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	public void initPanel(int exp,int starCount)
	{
		string continuSkillRote = mfcontinuSkillRote.ToString("0.00")+"%";
		setLabelText("ScroeInfo/ContinuSkillRote/Value", continuSkillRote);
		setLabelText("ScroeInfo/HightDoubleHit/Value", mIhightDoubleHit.ToString());
		
		string clearanceTime = TimeUtil.secondsToString (mIclearanceTime);
		setLabelText("ScroeInfo/ClearanceTime/Value", clearanceTime);
		string rank = "c";
		
		int gold = 0;
		// Each threshold is an inclusive upper bound in seconds. For example, 100 seconds fails
		// 60, 75 and 90 but passes 120, giving rank a and 20 gold; anything over 180 gets d and 5
		// gold.
		if(60 >= mIclearanceTime){
			rank = "sss";
			gold = 50;
				
		}else if (75 >= mIclearanceTime){
			rank = "ss";
			gold = 35;
				
		}else if (90 >= mIclearanceTime){
			rank = "s";
			gold = 25;
				
		}else if (120 >= mIclearanceTime){
			rank = "a";
			gold = 20;	
		}else if (150 >= mIclearanceTime){
			rank = "b";
			gold = 15;
				
		}else if (180 >= mIclearanceTime){
			rank = "c";
			gold = 10;
				
		}else {
			rank = "d";
			gold = 5;	
		}
		setSpriteName("Sprite", rank);
		// Shows the current Zone.gold followed by the reward amount; this code only displays the
		// reward and does not add it.
		setLabelText("ScroeInfo/Gold/Value", Zone.gold.ToString()+"   副本奖励:"+gold);
		
		Invoke("finish",5);
	}
	void finish()
	{
		// Only a passed stage with Game.hasFinishAll set shows GameOverPanel. The flag is then
		// cleared, so the next pass returns to scene selection.
		if(Game.pass){
			if(Game.hasFinishAll){
				UIContainer.getInstance().activePanel(transform.name,false,false,true,false,false,false);
				UIContainer.getInstance().activePanel("GameOverPanel",true,true,true,false,false,false);
				
				Game.hasFinishAll = false;
				
			}else {
				Application.LoadLevel("SelectCopyScene");
			}
		}else{
			Application.LoadLevel("SelectCopyScene");
		}
	}
}
