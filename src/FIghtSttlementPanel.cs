/*
 * Fills the arena result screen and leaves it after four seconds. activePanel calls initPanel,
 * which sets both career head icons. It gives the winner's side the win art and the loser's side
 * the failure art. It writes the score and the names from the static fields of Arena and
 * ArenaPanel. closePanel, run by Invoke, returns to the login scene once either side reaches two
 * wins; otherwise it resets the arena, closes ArenaPanel and opens LoadingPanel.
 */
using System;
using UnityEngine;

public class FIghtSttlementPanel : PanelBase
{
 

    public static FIghtSttlementPanel instance;
    public FIghtSttlementPanel() { }
    void Start()
    {

    }
    void Update()
    {

    }
 
    void Awake()
    {
        instance = this;
    }
    public override void activePanel()
    {
        base.activePanel();
        
        initPanel();

    }
    public override void deactivePanel()
    {
        base.deactivePanel();
    }

    public void closePanel()
    {
        // Two wins by either side end the match: a score of 2:0 or 2:1 loads LoginScene, while 1:1
        // goes on.
        if (Arena.win1p >= 2 || Arena.win2p >= 2)
        {
            Application.LoadLevel("LoginScene");
        }
        else
        {
            Arena.unprepare();
            UIContainer.getInstance().activePanel("ArenaPanel", false, false, true);
            UIContainer.getInstance().activePanel("LoadingPanel", true, false, true);
        }
    }


    void initPanel()
    {
        // The Myself label shows mPoint on a win and oPoint on a loss, and the other side's label
        // shows the reverse.
        int mPoint = 0;
        int oPoint = 0;

        var mySelf = CareerFoundConfigData.getInstance().getCareerConfigByID(Game.player.getVocation());
        if (mySelf != null)
        {
            setSpriteName("Myself/Panel/HeadIcon", mySelf.icon_name + "_small");
        }
        var otheSide = CareerFoundConfigData.getInstance().getCareerConfigByID(ArenaPanel.mIOtherSideCareerType);
        if (otheSide != null)
        {
            setSpriteName("OtherSide/Panel/HeadIcon", otheSide.icon_name + "_small");
        }

        // Player ids are compared as strings. On a match the opponent's head button is disabled,
        // otherwise the player's own, so only the winner's button stays clickable.
        if (ArenaPanel.mWinPlayerID == Game.player.getId().ToString())//胜利者给自己上边框
        {
            UIButton oBtn = transform.Find("OtherSide/Panel/HeadIcon").GetComponent<UIButton>();
            if (oBtn!=null)
            {
                oBtn.isEnabled = false;
            }
            setSpriteName("Myself/Panel/Frame", "icon_1");
            setSpriteName("Myself/WinOrFail", "win");
            setSpriteName("Myself/Sprite", "bg_2");

            setSpriteName("OtherSide/WinOrFail", "failure");
            setSpriteName("OtherSide/Sprite", "bg_3");
            setSpriteName("OtherSide/Panel/Frame", "icon_2");

            setLabelText("Myself/Point", "竞技点  " + "" + mPoint);
            setLabelText("OtherSide/Point", "竞技点  " + "" + oPoint);
            
        }
        else
        {
            UIButton mBtn = transform.Find("Myself/Panel/HeadIcon").GetComponent<UIButton>();
            if (mBtn != null)
            {
                mBtn.isEnabled = false;
            }
            setSpriteName("Myself/Panel/Frame", "icon_2");
            setSpriteName("Myself/WinOrFail", "failure");
            setSpriteName("Myself/Sprite", "bg_3");

            setSpriteName("OtherSide/WinOrFail", "win");
            setSpriteName("OtherSide/Sprite", "bg_2");
            setSpriteName("OtherSide/Panel/Frame", "icon_1");

            setLabelText("Myself/Point", "竞技点  " + "" + oPoint);
            setLabelText("OtherSide/Point", "竞技点  " + "" + mPoint);
           
        }
        // The score reads as 1p wins, a colon, then 2p wins, for example 2:1 after three rounds
        // split two to one.
        setLabelText("Result", String.Format("{0}:{1}", Arena.win1p, Arena.win2p));
        setLabelText("Myself/Name", ArenaPanel.mMySelfName);
        setLabelText("OtherSide/Name", ArenaPanel.mOtherSideName);

        Invoke("closePanel", 4f);
    }
}
