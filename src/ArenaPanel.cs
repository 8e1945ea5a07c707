/*
 * Holds one challenge result in static fields. challengeResult stores the result and opens
 * ArenaPanel through UIContainer. activePanel then enables and activates the FIghtSttlementPanel
 * child and resets this panel's depth.
 */
using UnityEngine;
using Schemas;

public class ArenaPanel : PanelBase { 

  /**
     0:第一名的发送消息，1:第一名接收结算消息，2:第二名的发送消息，3:第二名的接收结算
    */
  public static int switchPanel = 1;

  //判断是否是排位赛中的挑战赛
  public static bool mIsMatchChallenge = false;

  // 挑战胜利方id
  public static string mWinPlayerID; 

  // 挑战失败方id
  public static string mFailPlayerID; 
  
  // 自己的名字
  public static string mMySelfName;

  // 另外一方的名字
  public static string mOtherSideName;

  //职业
  public static int mIOtherSideCareerType;
  
	void Start () {
	}

	void Update () {
	}
	
	void Awake()
	{
		instance = this;
	}
	
	override public void activePanel()
	{
		base.activePanel();
    transform.Find("FIghtSttlementPanel").gameObject.SetActive(true);
		transform.Find("FIghtSttlementPanel").GetComponent<FIghtSttlementPanel>().activePanel();
		UIContainer.getInstance().resetPanelDepth(gameObject);
	}

  public static ArenaPanel instance;
  
  /// <summary>
  /// The arguments are stored before the panel is opened, so anything that reads these statics on
  /// activation sees this result, and each call replaces the previous one.
  /// </summary>
  public static void challengeResult(string winPlayerID, string failPlayerID, string mySelfName, string otherSideName, int panel = 2, int otherSideCareerType = 0)
  {
    mWinPlayerID = winPlayerID;
    mFailPlayerID = failPlayerID;
    mMySelfName = mySelfName;
    mOtherSideName = otherSideName;
    mIOtherSideCareerType = otherSideCareerType;
    switchPanel = panel;
    UIContainer.getInstance().activePanel("ArenaPanel", true, true, true, false, false, false);
  }
	
	override public void deactivePanel()
	{
		base.deactivePanel();	
	}
}
