/*
 * Drives the in-game HUD: health, mana and rage bars for one or two players, the current target's
 * bar, item and buff lists, gold, join prompts and timed tips. Awake publishes the instance.
 * activePanel lays out the sections for the game mode and player type, then fills the items and
 * gold. Update fills the bars once, as soon as player 1 exists, and hides cooldown tips when their
 * time is up. Game code calls the update, add and remove methods as state changes. Every element
 * is reached by a child path under this transform, so renaming a child in the prefab breaks the
 * matching call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class HpPanel : PanelBase
{
	public static HpPanel instance;
	
	/// <summary>
	/// False until Update has filled the bars once; nothing in this class sets it back to false.
	/// </summary>
	public bool inited;
	/// <summary>
	/// Index into ItemConfig.getAll() for the item player 1 has picked; changeP1Selected keeps it
	/// inside the list bounds.
	/// </summary>
	public int P1Selected;
	public int P2Selected;
	/// <summary>
	/// Time.time at which player 1's cooldown tip should hide; 0 means no hide is pending, and
	/// Update sets it back to 0 after hiding.
	/// </summary>
	protected float closeCDTipsLabel1Ticket;
	protected float closeCDTipsLabel2Ticket;
	
    public HpPanel()
    {

    }

	// Use this for initialization
	void Start () 
	{
	
	}
	
	void Awake()
	{
		instance = this;
    }
	
	// Update is called once per frame
	void Update () 
	{
		// Waits until player 1's object exists, so the bars are not filled before a player spawns.
		if(!this.inited)
		{
			if(Game.playerObject != null)
			{
				this.updateOwnerHp();

				this.inited = true;
			}
			
			// In endless mode the round label shows the 1-based position of the current stage in
			// the stage list, so the third of five stages reads "3/5"; if no id matches, it stays
			// at 1.
			if(Game.gameMode == GameModeType.Endless && Zone.instance != null)
			{
				int currStep = 1;
				for(int i = 0;i < LoadingPanel.tollgate.stage.Length;++i)
				{
					Debug.Log("LoadingPanel.tollgateStage.id:" + LoadingPanel.tollgateStage.id + "," + LoadingPanel.tollgate.stage[i].id);
					
					if(LoadingPanel.tollgateStage.id == Zone.tollgate.stage[i].id)
					{
						currStep = i + 1;
						break;
					}
				}
				
				this.setLabelText("RoundPanel/Label", currStep + "/" + Zone.tollgate.stage.Length);
			}
		}
		
		// The deadline is checked every frame instead of using Invoke, so a fresh openCDTipsLabel
		// call simply moves it later.
		if(closeCDTipsLabel1Ticket != 0 && Time.time >= closeCDTipsLabel1Ticket)
		{
			this.transform.Find("Panel/CDTipsLabel").gameObject.SetActive(false);
			closeCDTipsLabel1Ticket = 0;
		}
		
		if(closeCDTipsLabel2Ticket != 0 && Time.time >= closeCDTipsLabel2Ticket)
		{
			this.transform.Find("Panel2/CDTipsLabel").gameObject.SetActive(false);
			closeCDTipsLabel2Ticket = 0;
		}
	}
	
	public override void activePanel()
	{
		base.activePanel ();
		
		this.isPersisten = true;
		this.isModel = false;
		
		// Vs mode shows the Vs block and hides both item pickers and the round panel. Other modes
		// hide the Vs block, show the round panel only in Endless, set the name sprite for the
		// local player type, and hide player 2's panel when playing as P1.
		if(Game.gameMode == GameModeType.Vs)
		{
			this.transform.Find("Vs").gameObject.SetActive(true);
			this.transform.Find("Panel/Good").gameObject.SetActive(false);
			this.transform.Find("Panel2/Good").gameObject.SetActive(false);
			this.transform.Find("RoundPanel").gameObject.SetActive(false);
		}
		else
		{
			if(Game.playerType == GamePlayerType.P1)
			{
				this.transform.Find("Panel2").gameObject.SetActive(false);
				Schemas.InitConfigCareer careerConfig = CareerFoundConfigData.getInstance().getCareerConfigByID(Game.player.getVocation());
				setSpriteName(this.transform, "Panel/Name/Sprite", careerConfig.icon_name + "_1");
			}
			else
			{
				Schemas.InitConfigCareer careerConfig = CareerFoundConfigData.getInstance().getCareerConfigByID(Game.player2.getVocation());
				setSpriteName(this.transform, "Panel2/Name/Sprite", careerConfig.icon_name + "_2");
			}
			
			this.transform.Find("Vs").gameObject.SetActive(false);
			
			if(Game.gameMode != GameModeType.Endless)
			{
				this.transform.Find("RoundPanel").gameObject.SetActive(false);
			}
			else
			{
				this.transform.Find("RoundPanel").gameObject.SetActive(true);
			}
		}
		
		// The target panel starts hidden; updateTargetHp shows it when a living target is passed.
		this.transform.Find("Panel3").gameObject.SetActive(false);
		
		// Requires P1Selected and P2Selected to be valid indexes into the item config list, and
		// each of those item types to be found in the bag.
		updatePlayersSelectedCount();
		
		updateGold();
		
		this.initGoods();
	}
	
	/// <summary>
	/// Rebuilds the item list from scratch. Old entries are cleared, and one GoodItem prefab is
	/// added for each bag item with a non-zero count, named by its two-digit type (type 7 gives
	/// "Item07"). The grid is repositioned last. Each entry keeps its bag item so a click can use
	/// it.
	/// </summary>
	public void initGoods()
	{
		Item[] bagItems = Bag.getAll();
		Transform listTransform =this.transform.Find("Panel/Good/List");
		clearGameObjects(listTransform);
		for(int i = 0; i < bagItems.Length; i++)
		{
			if(bagItems[i].count == 0)
			{
				continue;
			}
			
			Schemas.ItemConfigItem itemConfig = ItemConfig.getInstance().findByType((int)bagItems[i].type);
			GameObject itemInstance = addGameObjectToParent(listTransform, "prefab/ui/main/copy/GoodItem", string.Format("Item{0:00}", (int)bagItems[i].type));
			itemInstance.GetComponent<HpPanelItemAction>().item = bagItems[i];
			setSpriteName(itemInstance.transform, "Icon", string.Format("{0:00}", itemConfig.icon));
			setLabelText(itemInstance.transform, "Label", "x" + bagItems[i].count);
		}
		
		listTransform.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	public void updateOwnerHp()
	{
		// Requires Game.playerObject to carry a PlayerControl; player 2's panel is filled only
		// when Game.player2Object exists.
		PlayerControl owner = Game.playerObject.GetComponent<PlayerControl>();
		
		// HPBar
		this.setSliderProgress("Panel/HpBar", (float)owner.hp / owner.maxhp);
		this.setSliderProgress("Panel/MpBar", (float)owner.mp / owner.maxmp);
		
		this.setSpriteName("Panel/Head/Icon", Game.getIconFromCareer(Game.player.getVocation()));
		
		this.setSpriteName("Panel/Name/Sprite", CareerFoundConfigData.getInstance().getCareerConfigByID(Game.player.getVocation()).icon_name + "_1");
		
		UISprite furySprite = this.transform.Find("Panel/Damage").GetComponent<UISprite>();
		// Rage runs from 0 to 100, so angry 50 fills half the sprite. At 100 or more the fill is
		// full, the color tween runs and the rage tip becomes a candidate.
		furySprite.fillAmount = owner.angry / 100f;
		bool rageTips = false;
		bool lowHpTips = false;
		
		if(furySprite.fillAmount >= 1)
		{
			furySprite.transform.GetComponent<TweenColor>().enabled = true;
			rageTips	= true;
		}
		else
		{
			furySprite.transform.GetComponent<TweenColor>().enabled = false;
			furySprite.color = Color.white;
		}
		
		// The warning threshold is ceil(30% of max): with maxhp 95 it is ceil(28.5) = 29, so hp 29
		// or less swaps the bar sprite and adds a ping-pong alpha tween. The null check keeps the
		// tween from being added twice. Above the threshold the tween is destroyed so the bar
		// stops flashing.
		if(owner.hp <= Mathf.CeilToInt(owner.maxhp * 0.3f))
		{
			UISprite hpSprite = this.transform.Find("Panel/HpBar/Foreground").GetComponent<UISprite>();
			hpSprite.spriteName = "enemy_a";
			TweenAlpha alphaAction = hpSprite.gameObject.GetComponent<TweenAlpha>();
			if(alphaAction == null)
			{
				alphaAction = hpSprite.gameObject.AddComponent<TweenAlpha>();
				alphaAction.duration = 0.5f;
				alphaAction.from = 0.5f;
				alphaAction.to = 1.0f;
				alphaAction.style = UITweener.Style.PingPong;
				alphaAction.ResetToBeginning();
				alphaAction.enabled = true;
			}
		}
		else
		{
			UISprite hpSprite = this.transform.Find("Panel/HpBar/Foreground").GetComponent<UISprite>();
			hpSprite.spriteName = "HP_left";
			TweenAlpha alphaAction = hpSprite.gameObject.GetComponent<TweenAlpha>();
			if(alphaAction != null)
			{
				GameObject.DestroyImmediate(alphaAction);
			}
		}
		
		// The low-health tip uses a stricter ceil(10% of max) limit: with maxhp 95 that is 10, so
		// only hp 9 or less sets it.
		if(owner.hp < Mathf.CeilToInt(owner.maxhp * 0.1f))
		{
			lowHpTips = true;
		}
		
		this.transform.Find("Panel/Angry").gameObject.SetActive(owner.angry >= 100);
		
		// player2
		if(Game.player2Object != null)
		{
			owner = Game.player2Object.GetComponent<PlayerControl>();
			
			// HPBar
			this.setSliderProgress("Panel2/HpBar", (float)owner.hp / owner.maxhp);
			this.setSliderProgress("Panel2/MpBar", (float)owner.mp / owner.maxmp);
			
			this.setSpriteName("Panel2/Head/Icon", Game.getIconFromCareer(Game.player2.getVocation()));
			
			this.setSpriteName("Panel2/Name/Sprite", CareerFoundConfigData.getInstance().getCareerConfigByID(Game.player2.getVocation()).icon_name + "_2");
			
			furySprite = this.transform.Find("Panel2/Damage").GetComponent<UISprite>();
			furySprite.fillAmount = owner.angry / 100f;
			
			if(furySprite.fillAmount >= 1)
			{
				furySprite.transform.GetComponent<TweenColor>().enabled = true;
				// Player 2's full rage shows the right tip as player 1's does.
				rageTips = true;
			}
			else
			{
				furySprite.transform.GetComponent<TweenColor>().enabled = false;
				furySprite.color = Color.white;
			}
			
			this.transform.Find("Panel2/Angry").gameObject.SetActive(owner.angry >= 100);
			
			if(owner.hp <= Mathf.CeilToInt(owner.maxhp * 0.3f))
			{
				UISprite hpSprite = this.transform.Find("Panel2/HpBar/Foreground").GetComponent<UISprite>();
				hpSprite.spriteName = "enemy_a";

				TweenAlpha alphaAction = hpSprite.gameObject.GetComponent<TweenAlpha>();
				if(alphaAction == null)
				{
					alphaAction = hpSprite.gameObject.AddComponent<TweenAlpha>();
					// Player 2's bar pulses deeper and slower than player 1's: 0.1 to 1.0 over 0.6
					// s, against 0.5 to 1.0 over 0.5 s.
					alphaAction.duration = 0.6f;
					alphaAction.from = 0.1f;
					alphaAction.to = 1.0f;
					alphaAction.style = UITweener.Style.PingPong;
					alphaAction.ResetToBeginning();
					alphaAction.enabled = true;
				}				}
			else
			{
				UISprite hpSprite = this.transform.Find("Panel2/HpBar/Foreground").GetComponent<UISprite>();
				hpSprite.spriteName = "HP_left";
				TweenAlpha alphaAction = hpSprite.gameObject.GetComponent<TweenAlpha>();

				if(alphaAction != null)
				{
					GameObject.DestroyImmediate(alphaAction);
				}
			}
			
			if(owner.hp < Mathf.CeilToInt(owner.maxhp * 0.1f))
			{
				lowHpTips = true;
			}
		}
		
		// Only one tip shows at a time, and the low-health tip wins over the rage tip when both
		// apply to either player.
		if(lowHpTips)
		{
			activeTipsLtLabel(3.0f);
		}
		else  if(rageTips)
		{
			activeTipsRtLabel(3.0f);
		}
	}
	
	/// <summary>
	/// target must be a MonsterControl for the icon lookup at the end. The cross on the head
	/// appears at ceil(20% of max) or less, so with maxhp 50 it shows at hp 10 or less. A target at
	/// 0 hp or below hides the whole panel.
	/// </summary>
	public void updateTargetHp(BaseControl target)
	{
		if(target.hp > 0)
		{
			if(target.hp <= Mathf.CeilToInt(target.maxhp * 0.2f))
			{
				this.transform.Find("Panel3/Head/Cross").gameObject.SetActive(true);
			}
			else
			{
				this.transform.Find("Panel3/Head/Cross").gameObject.SetActive(false);
			}
			
			this.transform.Find("Panel3").gameObject.SetActive(true);
			this.setSliderProgress("Panel3/HpBar", (float)target.hp / target.maxhp);

			MonsterControl monster = target as MonsterControl;
			this.setSpriteName("Panel3/Head/Icon", Game.getIconFromMonster(monster.id));
		}
		else
		{
			this.transform.Find("Panel3").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Called when player 2 takes a vocation: hides its join prompt, shows its panel with full bars
	/// and sets both icons from the career; update1PVocation does the same for player 1.
	/// </summary>
	public void update2PVocation(int vocation)
	{
		this.transform.Find("Join/2").gameObject.SetActive(false);
		this.transform.Find("Panel2").gameObject.SetActive(true);
		this.setSliderProgress("Panel2/HpBar", 1f);
		this.setSliderProgress("Panel2/MpBar", 1f);
		
		Schemas.InitConfigCareer careerConfig = CareerFoundConfigData.getInstance().getCareerConfigByID(vocation);
		setSpriteName(this.transform, "Panel2/Name/Sprite", careerConfig.icon_name + "_2");
		
		this.setSpriteName("Panel2/Head/Icon", Game.getIconFromCareer(vocation));
	}
	
	public void update1PVocation(int vocation)
	{
		this.transform.Find("Join/1").gameObject.SetActive(false);
		this.transform.Find("Panel").gameObject.SetActive(true);
		this.setSliderProgress("Panel/HpBar", 1f);
		this.setSliderProgress("Panel/MpBar", 1f);
		
		Schemas.InitConfigCareer careerConfig = CareerFoundConfigData.getInstance().getCareerConfigByID(vocation);
		setSpriteName(this.transform, "Panel/Name/Sprite", careerConfig.icon_name + "_1");
		
		this.setSpriteName("Panel/Head/Icon", Game.getIconFromCareer(vocation));
	}
	
	/// <summary>
	/// The join prompt child is named id + 1, so id 0 opens "Join/1". Ids 0 and 2 hide player 1's
	/// panel; any other id hides player 2's.
	/// </summary>
	public void openJoin(int id)
	{
		this.transform.Find("Join/" + (id + 1)).gameObject.SetActive(true);
		
		if(id == 2 || id == 0)
		{
			this.transform.Find("Panel").gameObject.SetActive(false);
		}
		else
		{
			this.transform.Find("Panel2").gameObject.SetActive(false);
		}
	}
	
	public void activeTipsLtLabel(float duration)
	{
		this.transform.Find("Tips/RtLabel").gameObject.SetActive(false);
		this.transform.Find("Tips/LtLabel").gameObject.SetActive(true);
		// A close still scheduled by an earlier call is dropped, so it cannot hide this tip early.
		CancelInvoke("actionCloseTipsLtLabel");
		Invoke("actionCloseTipsLtLabel", duration);
	}
	
	void actionCloseTipsLtLabel()
	{
		this.transform.Find("Tips/LtLabel").gameObject.SetActive(false);
	}
	
	public void activeTipsRtLabel(float duration)
	{
		this.transform.Find("Tips/LtLabel").gameObject.SetActive(false);
		this.transform.Find("Tips/RtLabel").gameObject.SetActive(true);
		CancelInvoke("actionCloseTipsRtLabel");
		Invoke("actionCloseTipsRtLabel", duration);
	}
	
	void actionCloseTipsRtLabel()
	{
		this.transform.Find("Tips/RtLabel").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Moves player 1's pick by idx and wraps around the config list: with four items, 0 - 1 gives
	/// 3 and 3 + 1 gives 0. A step past either end lands on the opposite end, not at an offset. The
	/// icon name is the index plus one in two digits, so index 0 shows "01".
	/// </summary>
	public void changeP1Selected(int idx)
	{
		Schemas.ItemConfigItem[] itemList = ItemConfig.getInstance().getAll();
		this.P1Selected += idx;
		if(this.P1Selected < 0)
		{
			this.P1Selected = itemList.Length - 1;
		}
		else if(this.P1Selected > itemList.Length - 1)
		{
			this.P1Selected = 0;
		}
		this.setSpriteName("Panel/Good/Panel/Icon", string.Format("{0:00}", this.P1Selected + 1));
		
		this.updatePlayersSelectedCount();
	}
	
	public void changeP2Selected(int idx)
	{
		Schemas.ItemConfigItem[] itemList = ItemConfig.getInstance().getAll();
		this.P2Selected += idx;
		if(this.P2Selected < 0)
		{
			this.P2Selected = itemList.Length - 1;
		}
		else if(this.P2Selected > itemList.Length - 1)
		{
			this.P2Selected = 0;
		}
		this.setSpriteName("Panel2/Good/Panel/Icon", string.Format("{0:00}", this.P2Selected + 1));
		
		this.updatePlayersSelectedCount();
	}
	
	/// <summary>
	/// Shows the bag count of each player's picked item beside its picker.
	/// </summary>
	public void updatePlayersSelectedCount()
	{
		Schemas.ItemConfigItem[] itemList = ItemConfig.getInstance().getAll();
		Item itemInstance = Bag.findByType((ItemType)itemList[this.P1Selected].type);
		bool haveP1Count = itemInstance.count > 0;
		this.setLabelText("Panel/Good/Label", "x" + itemInstance.count);
		
		itemInstance = Bag.findByType((ItemType)itemList[this.P2Selected].type);
		this.setLabelText("Panel2/Good/Label", "x" + itemInstance.count);
		
		if(!haveP1Count)
		{
			haveP1Count = itemInstance.count > 0;
		}
	}
	
	public void updateGold()
	{
		this.setLabelText("Panel/Gold/GoldLabel", Bag.gold.ToString());
	}
	
	public void openPauseTips()
	{
	}
	
	public void openConfirmTips()
	{
	}
	
	/// <summary>
	/// idx 0 means player 1's panel and any other value means player 2's; the tip stays for 2
	/// seconds before Update hides it.
	/// </summary>
	public void openCDTipsLabel(int idx)
	{
		if(idx == 0)
		{
			this.transform.Find("Panel/CDTipsLabel").gameObject.SetActive(true);
			this.closeCDTipsLabel1Ticket = Time.time + 2.0f;
		}
		else
		{
			this.transform.Find("Panel2/CDTipsLabel").gameObject.SetActive(true);
			this.closeCDTipsLabel2Ticket = Time.time + 2.0f;
		}
	}
	
	/// <summary>
	/// Adds a buff icon to a player's list, with idx 0 meaning player 1. Atk, Defend, Cri and Angry
	/// each set their own icon sprite, and other types leave the icon unchanged. An
	/// HpPanelBuffAction on the new item keeps the buff and the player index so removeBuff can find
	/// it.
	/// </summary>
	public void addBuff(int idx, AttrBuff buf)
	{
		Transform buffList = null;
		if(idx == 0)
		{
			buffList = this.transform.Find("Panel/BuffList");
		}
		else
		{
			buffList = this.transform.Find("Panel2/BuffList");
		}
		GameObject buffInstance = addGameObjectToParent(buffList, "Panel/BuffItem", "Buff");
		switch(buf.type)
		{
		case ItemType.Atk:
			setSpriteName(buffInstance.transform, "Panel/Icon", "03");
			break;
		case ItemType.Defend:
			setSpriteName(buffInstance.transform, "Panel/Icon", "04");
			break;
		case ItemType.Cri:
			setSpriteName(buffInstance.transform, "Panel/Icon", "05");
			break;
		case ItemType.Angry:
			setSpriteName(buffInstance.transform, "Panel/Icon", "06");
			break;
		}
		
		HpPanelBuffAction action = buffInstance.AddComponent<HpPanelBuffAction>();
		action.buff = buf;
		action.idx = idx;
		
		buffList.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Removes the first entry whose stored buff compares equal to buf with ==, destroying it at
	/// once so the grid repositions without it; if nothing matches, only the reposition happens.
	/// </summary>
	public void removeBuff(int idx, AttrBuff buf)
	{
		Transform buffList = null;
		if(idx == 0)
		{
			buffList = this.transform.Find("Panel/BuffList");
		}
		else
		{
			buffList = this.transform.Find("Panel2/BuffList");
		}
		HpPanelBuffAction[] actionList = buffList.GetComponentsInChildren<HpPanelBuffAction>();
		HpPanelBuffAction action = Array.Find<HpPanelBuffAction>(actionList, (obj) => 
		{
			return obj.buff == buf;
		});
		
		if(action != null)
		{
			GameObject.DestroyImmediate(action.gameObject);
		}
		
		buffList.GetComponent<UIGrid>().repositionNow = true;
	}
}
