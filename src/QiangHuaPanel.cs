/*
 * Runs the upgrade screen for the equipment item in the static equip, which must be set before
 * activation. updateInfo shows the current level and attack bonus. Below the cap it also shows the
 * next level's bonus, its gold cost and its success chance. qianghua spends gold and rolls for
 * success, raising the level on a win; it then refreshes the shop's gold and saves. Closing the
 * panel refreshes the shop list.
 */
using System;
using UnityEngine;

public class QiangHuaPanel : PanelBase
{
	public static Equip equip;
	
	/// <summary>
	/// Both tables are indexed by the current level minus one. Level 1 costs 8 gold with a 100%
	/// chance, and level 9, the last level below the cap, costs 60 gold with a 40% chance.
	/// </summary>
	public int[] need_golds = new int[] { 8, 12, 16, 20, 25, 30, 40, 50, 60 };
	public float[] ratios = new float[] { 1f, 0.95f, 0.8f, 0.7f, 0.65f, 0.6f, 0.55f, 0.5f, 0.4f };

	public static QiangHuaPanel instance = null;
	
	public QiangHuaPanel ()
	{

	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	void Awake()
	{
		QiangHuaPanel.instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		
		this.updateInfo();
	}
	
	public void updateInfo()
	{
		setSpriteName(this.transform, "Info/Icon", string.Format("{0}", equip.id));
        setLabelText(this.transform, "Panel1/Level/Value", equip.qianghua.ToString());
        setLabelText(this.transform, "Panel1/Attribute/Value", "+" + Bag.computeAtkValue(equip.qianghua));
        
		// Level 10 is the cap; the next-level preview and the upgrade controls are hidden there and
		// shown again below it.
		if(equip.qianghua < 10)
		{
			this.transform.Find("Panel2").gameObject.SetActive(true);
			this.transform.Find("QiangHuaButton").gameObject.SetActive(true);
			this.transform.Find("GoldLabel").gameObject.SetActive(true);
			this.transform.Find("Sprite").gameObject.SetActive(true);
			this.transform.Find("Ratio").gameObject.SetActive(true);
	        setLabelText(this.transform, "Panel2/Level/Value", (equip.qianghua + 1).ToString());
	        setLabelText(this.transform, "Panel2/Attribute/Value", "+" + Bag.computeAtkValue(equip.qianghua + 1));
	        setLabelText(this.transform, "GoldLabel", this.need_golds[equip.qianghua - 1].ToString());
	        setLabelText(this.transform, "Ratio/Value", (this.ratios[equip.qianghua - 1] * 100f).ToString() + "%");	
		}
		else
		{
			this.transform.Find("Panel2").gameObject.SetActive(false);
			this.transform.Find("QiangHuaButton").gameObject.SetActive(false);
			this.transform.Find("GoldLabel").gameObject.SetActive(false);
			this.transform.Find("Sprite").gameObject.SetActive(false);
			this.transform.Find("Ratio").gameObject.SetActive(false);
		}
		
		ShopPanel.instance.updateModelValue();
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
		
		ShopPanel.instance.updateShopList(true);
	}
	
	void onTweenFinish()
	{
		this.transform.Find("TipsPanel").gameObject.SetActive(false);
	}

	public void qianghua()
	{
		if(Bag.gold < this.need_golds[equip.qianghua - 1])
		{
			setLabelText(this.transform, "TipsPanel/Label", "金币不足，请充值！");
			this.transform.Find("TipsPanel/Label").GetComponent<UILabel>().color = Color.red;
		}
		else
		{
			Bag.gold -= need_golds[equip.qianghua - 1];
			
			// The gold is spent whether or not the roll succeeds; with a ratio of 0.95, about one
			// try in twenty fails. The <= comparison makes a ratio of 1 always succeed.
			if(UnityEngine.Random.Range(0f, 1f) <= this.ratios[equip.qianghua - 1])
			{
				setLabelText(this.transform, "TipsPanel/Label", "强化成功！");
				this.transform.Find("TipsPanel/Label").GetComponent<UILabel>().color = Color.green;
				equip.qianghua ++;
				updateInfo();
			}
			else
			{
				setLabelText(this.transform, "TipsPanel/Label", "强化失败，请继续努力！");
				this.transform.Find("TipsPanel/Label").GetComponent<UILabel>().color = Color.red;
			}
			
			ShopPanel.instance.updateGold();
			
			Config.saveFile();
		}
		// The tip panel appears on every click, including when gold is short; its alpha tween
		// calls onTweenFinish at the end, which hides it again.
		TweenAlpha alphaAction = this.transform.Find("TipsPanel").GetComponent<TweenAlpha>();
		alphaAction.eventReceiver = this.gameObject;
		alphaAction.callWhenFinished = "onTweenFinish";
		alphaAction.ResetToBeginning();
		alphaAction.enabled = true;
		
		TweenScale scaleAction = this.transform.Find("TipsPanel").GetComponent<TweenScale>();
		
		scaleAction.ResetToBeginning();
		scaleAction.enabled = true;
		
		SoundManager.getInstance().play(this.gameObject, "ui_get", false, false, false, 1f);
		this.transform.Find("TipsPanel").gameObject.SetActive(true);
	}
}
