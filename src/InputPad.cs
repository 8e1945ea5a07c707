/*
 * Drives one player's input and skills. start() binds a PlayerControl, enables control and caches
 * the stage's map tools; Update then reads keyboard presses each frame for item selection, item
 * use and skills. While control is on and no modal panel is open, Update also walks the hero using
 * the static joystick axes from EasyJoyStickController, keeping it on walkable grid cells. A skill
 * runs as a SkillSequenceAction component added to this GameObject; canUseSkill is cleared when
 * one starts, and while it is false, presses are handed to the running sequence instead of
 * starting a new one.
 */
using UnityEngine;
using System.Collections;
using Schemas;
using System.Collections.Generic;

public class InputPad : MonoBehaviour 
{
    /// <summary>
    /// Set by start(). Update, getSkillId and actionAttack all dereference it, so start() must run
    /// first.
    /// </summary>
    protected PlayerControl cntl;
    protected bool canControl;
    /// <summary>
    /// Cleared by actionAttack when a sequence starts. While false, actionAttack only queues or
    /// advances the running sequence.
    /// </summary>
    public bool canUseSkill = true;
	public static float use_lrt_ticket = 0;
	public static float next_skill_use = 0;
	/// <summary>
	/// Static, so it is shared by every pad. Each call to start() refills it from the Stage's
	/// children, and moveAfterMap reads it.
	/// </summary>
	protected static MapToolBehaviour[] tools; 
	/// <summary>
	/// Maps a key name to the Time.time of the last skill start through that key.
	/// </summary>
	public Dictionary<string, float> usedTicketMap = new Dictionary<string, float>();
	private bool playerIndexSet = false;
	
	/// <summary>
	/// Update appends each accepted key to this field, prefixed with a CRLF.
	/// </summary>
	public string val;
	public string log;
	
    void Start()
    {
    }
    
    void OnDestroy()
    {
    }
	
	public static void DestroyJoy()
	{
	}
	
	public static void ResetJoyButton(string key, string icon) 
	{
		
	}
	
	public static void ResetAllJoyButton() 
	{

	}
	
	/// <summary>
	/// Returns false when the position maps outside the grid or onto an obstacle cell. With no map
	/// instance, every position counts as walkable.
	/// </summary>
	public static bool canMoveTo(Vector3 pos)
    {
        if (ScrollRpgToolBehaviour.instance != null)
        {
            ScrollRpgToolBehaviour map = ScrollRpgToolBehaviour.instance;

            int row = 0;
            int col = 0;
            if (!map.worldPositionToRowCol(pos, out row, out col) ||
                map.isObstalce(row, col))
            {
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Zeroes any direction component that would push past a grid edge. For example, at col 0 a
    /// dir.x of -0.5 becomes 0, and at the last row a positive dir.y becomes 0.
    /// </summary>
    public Vector3 adjustDir(Vector3 dir)
    {
        if (ScrollRpgToolBehaviour.instance != null)
        {
            ScrollRpgToolBehaviour map = ScrollRpgToolBehaviour.instance;

            int row = 0;
            int col = 0;
            map.worldPositionToRowCol(transform.localPosition, out row, out col);
            
            if (col <= 0 && dir.x < 0.0f)
            {
                dir.x = 0;
            }
            else if (col >= map.grid.col - 1 && dir.x > 0.0f)
            {
                dir.x = 0;
            }

            if (row <= 0 && dir.y < 0.0f)
            {
                dir.y = 0;
            }
            else if (row >= map.grid.row - 1 && dir.y > 0.0f)
            {
                dir.y = 0;
            }
        }

        return dir;
    }

	/// <summary>
	/// Snaps stick input to one of eight directions. Vector2.Angle gives an unsigned angle from 0
	/// to 180, and cross.z equals move.y, so upward input is remapped to 360 minus the angle. For
	/// example, (1,1) gives 45, then 315, which falls in the last sector and returns (1,1)
	/// normalized; (0,-1) stays at 90 and returns (0,-1).
	/// </summary>
	private Vector2 adjustJoy(float axisX, float axisY)
	{
        Vector2 move = new Vector2(axisX, axisY);
        Vector2 cmpTo = new Vector2(1.0f, 0.0f);
        
        float angle = Vector2.Angle(cmpTo, move);

        Vector3 cross = Vector3.Cross(cmpTo, move);
        if (cross.z > 0)
        {
            angle = 360.0f - angle;
        }

        if (337.5f < angle || angle <= 22.5f)
        {
            return new Vector2(1, 0);
        }

        if (22.5f < angle && angle <= 67.5f)
        {
            return new Vector2(1, -1).normalized;
        }

        if (67.5f < angle && angle <= 112.5f)
        {
            return new Vector2(0, -1);
        }

        if (112.5f < angle && angle <= 157.5f)
        {
            return new Vector2(-1, -1).normalized;
        }

        if (157.5f < angle && angle <= 202.5f)
        {
            return new Vector2(-1, 0);
        }

        if (202.5f < angle && angle <= 247.5f)
        {
            return new Vector2(-1, 1).normalized;
        }

        if (247.5f < angle && angle <= 292.5f)
        {
            return new Vector2(0, 1);
        }

        if (292.5f < angle && angle <= 337.5f)
        {
            return new Vector2(1, 1).normalized;
        }

        return Vector2.zero;
	}
	
    /// <summary>
    /// Empty stacks and Vs mode do nothing. Otherwise the count is decremented and saved before the
    /// effect is applied, so the item is spent even when its config type matches no case.
    /// </summary>
    public void useItem(Item item) 
    {
        if (item.count <= 0)
        {
            return;
        }

        if (Game.gameMode == GameModeType.Vs)
        {
            return;
        }

        item.count--;
        Config.saveFile();

        ItemConfigItem itemConfig = ItemConfig.getInstance().findByType((int)item.type);
        switch ((ItemType)itemConfig.type)
        {
            case ItemType.Hp:
                cntl.addHp(itemConfig.value);
                break;

            case ItemType.Mp:
                cntl.addMp(itemConfig.value);
                break;

            // Angry is added to the hero's rage without going through a setter, so the panel is
            // refreshed here by hand.
            case ItemType.Angry:
                {
                    cntl.angry += itemConfig.value;
                    if (HpPanel.instance != null)
                    {
                        HpPanel.instance.updateOwnerHp();
                    }
                }
                break;
            case ItemType.Atk:
            case ItemType.Defend:
            case ItemType.Cri:
                {
                    // Each use adds a separate AttrBuff component with duration 120, so repeated
                    // uses stack as separate components.
                    AttrBuff buff = cntl.gameObject.AddComponent<AttrBuff>();
                    buff.type = (ItemType)itemConfig.type;
                    buff.value = itemConfig.value;
                    buff.duration = 120.0f;
                    buff.cntl = cntl;
                    buff.enable();
                }
                break;
            default:
                break;
        }
		
		HpPanel.instance.updatePlayersSelectedCount();
    }
    
	/// <summary>
	/// Parallax placement for After tools. x_ratio is the target x divided by the map width. For
	/// example, with width 2000, half-width 400, target x 1000 and speed_ratio 0.5, the tool x is
	/// 0.5 * 0.5 * (2000 - 800) = 300. tools must already be filled by start().
	/// </summary>
	public static void moveAfterMap(Vector3 target_pos)
	{
		if(ScrollRpgToolBehaviour.instance==null)
		{
			return;
		}
		ScrollRpgToolBehaviour map=ScrollRpgToolBehaviour.instance;
		float x_ratio=target_pos.x/map.getTotalWidth();
		
		for(int i=0;i<tools.Length;i++)
		{
			MapToolBehaviour tool=tools[i];
			if(tool.type==MapToolType.After)
			{
				Vector3 tem_pos=tool.transform.localPosition;
				tem_pos.x=x_ratio*tool.speed_ratio*(map.getTotalWidth()-WatchPlayerBehaviour.getHalfWidth()*2);
				tool.transform.localPosition=tem_pos;
			}
		}
		
	}
	
	/// <summary>
	/// The id is the prefix 100 + vocation followed by a two-digit key suffix. For example,
	/// vocation 2 and key C give "102" + "02" = "10202". An unknown key leaves the suffix empty,
	/// giving just "102".
	/// </summary>
	public string getSkillId(string key)
	{
		string s = string.Empty;
		
		if (key == "A")
        {
            s = "00";
        }
        else if (key == "B")
        {
            s = "01";
        }
        else if (key == "C")
        {
            s = "02";
        }
        else if (key == "D")
        {
            s = "03";
        }
		
		// Player 1 reads Game.player and every other player reads Game.player2.
		if (cntl.playerType == GamePlayerType.P1)
        {
        	s = (100 + Game.player.getVocation()).ToString() + s;
        }
        else
        {
            s = (100 + Game.player2.getVocation()).ToString() + s;
        }
		return s;
	}
	
    void Update()
    {
        // While a FloatAction is on the hero, all input is ignored, including item keys.
        if (cntl.GetComponent<FloatAction>() != null)
        {
            return;
        }

        string key = string.Empty;
        // The key is read once per frame and used by both the item branch below and the skill
        // branch further down.
        bool isAttack = isAttackDown(out key);
        if (cntl.hp > 0 && isAttack)
        {
			val += "\r\n" + key;
            // L1 and R1 move this player's item selection in HpPanel by -1 and +1.
            if (key == "L1")
            {
				if(cntl.playerType==GamePlayerType.P1)
				{
					HpPanel.instance.changeP1Selected(-1);
				}else
				{
					HpPanel.instance.changeP2Selected(-1);
				}
            }
            else if (key == "R1")
            {
				if(cntl.playerType==GamePlayerType.P1)
				{
					HpPanel.instance.changeP1Selected(1);
				}else
				{
					HpPanel.instance.changeP2Selected(1);
				}
            }
            else if (key == "L2")
            {
				// L2 uses the ItemConfig entry at the player's selected index and looks up the bag
				// item of that entry's type.
				if(cntl.playerType==GamePlayerType.P1)
				{
					ItemConfigItem itemConfigItem = ItemConfig.getInstance().getAll()[HpPanel.instance.P1Selected];
	              	Item item = Bag.findByType((ItemType)itemConfigItem.type);
	              	useItem(item);
				}else
				{
					ItemConfigItem itemConfigItem = ItemConfig.getInstance().getAll()[HpPanel.instance.P2Selected];
	              	Item item = Bag.findByType((ItemType)itemConfigItem.type);
	              	useItem(item);
				}

            }
        }
		
		// Walking and skills need both the controller's control flag and canControl, which start()
		// sets and stop() clears. They also need a UI container with no modal panel open.
		if (cntl.control && canControl) 
		{
            if (UIContainer.getInstance() == null || 
                UIContainer.getInstance().hasModelPanel())
            {
                return;
            }

            Vector3 pos = transform.localPosition;
            // When the hero stands on an unwalkable cell, x is nudged one unit toward 0 each frame
            // until canMoveTo passes. For example, 5.3 becomes 4.3.
            if (ScrollRpgToolBehaviour.instance != null &&
                !canMoveTo(pos))
            {
                if (pos.x > 0.0f)
                {
                    pos.x--;
                }
                else if (pos.x < 0.0f)
                {
                    pos.x++;
                }
                
                transform.localPosition = pos;
            }

			// The hurt and float animations block skills and walking, but not the item keys
			// handled above.
			if(cntl.anim.IsPlaying("hurt") || cntl.anim.IsPlaying("float"))
			{
				return;
			}

            if (isAttack)
            {
                if (key == "A")
                {
                    actionAttack(getSkillId(key), key);
                }
                else if (key == "B")
                {
                    actionAttack(getSkillId(key), key);
                }
                else if (key == "C")
                {
                    actionAttack(getSkillId(key), key);
                }
                else if (key == "D")
                {
                    actionAttack(getSkillId(key), key);
                }
                else if (key == "R2")
                {
                    actionBaoqi();
                }
            }
			
			// Walking happens only when no skill component is running on this object.
			if (GetComponent<BaseSkillAction>() == null && GetComponent<SkillSequenceAction>() == null)
			{
				if (EasyJoyStickController.joyPositionX != 0 || EasyJoyStickController.joyPositionY != 0)
				{
					// The stick's y axis moves along z, 1.5 times faster than x. For example, with
					// speed 4, axes (0.5, 0.5) and dt 0.02, x grows by 0.04 and z by 0.06.
					float speed = cntl.speed + cntl.speed_added;
					Vector3 target_pos = cntl.transform.localPosition;
					target_pos.x += speed * EasyJoyStickController.joyPositionX * Time.deltaTime;
					target_pos.z += speed * EasyJoyStickController.joyPositionY * Time.deltaTime * 1.5f;
					
					bool canmove = canMoveTo(target_pos);
					
					if ( canmove )
					{
						// For any game type other than P1, the two-player watcher must also accept
						// the target position.
						if (Game.playerType == GamePlayerType.P1 || (Game.playerType != GamePlayerType.P1 && 
							Watch2PlayersBehaviour.instance.canMoveTo(gameObject, target_pos)))
						{
							cntl.transform.localPosition = target_pos;
    					
							// Facing follows the joystick x, with zero counting as right. A
							// nonzero keyboard horizontal axis then overrides it.
							if (EasyJoyStickController.joyPositionX < 0.0f)
							{
                                cntl.changeOriToLeft();
							}
							else
							{
                                cntl.changeOriToRight();
							}
    					
    						if (Input.GetAxis("Horizontal") < 0.0f)
                        	{
                            	cntl.changeOriToLeft();
                        	}
                        	else if (Input.GetAxis("Horizontal") > 0.0f)
                        	{
                            	cntl.changeOriToRight();
                        	}
    				
    						// The move animation is cross-faded only when it is not already
    						// playing, so it is not restarted every frame.
    						if (!cntl.anim.IsPlaying("move"))
                        	{
    							cntl.anim["move"].layer = 1;
								cntl.anim["move"].weight = 0.5f;
								cntl.anim.CrossFade("move", 0.1f);
    						}
    			
    						cntl.playSound("walk", true);
						}
					}
				}
				else
				{
                	// With the stick at rest, the walk sound stops and the ready animation blends
                	// in on layer 1.
                	cntl.stopSound();
  					cntl.anim["ready"].layer = 1;
					cntl.anim["ready"].weight = 0.5f;
                	cntl.anim.CrossFade("ready", 0.1f);
				}
			}
		}

	}
	
    /// <summary>
    /// Only player 1 reads the keyboard; others never report a key here.
    /// </summary>
    private bool isAttackDown(out string key)
    {
        key = string.Empty;
		if(cntl.playerType==GamePlayerType.P1)
        {
            if (Input.GetKeyDown(KeyCode.Z))
            {
                key = "A";

                return true;
            }
            else if (Input.GetKeyDown(KeyCode.X))
            {
                key = "B";

                return true;
            }
            else if (Input.GetKeyDown(KeyCode.C))
            {
                key = "C";

                return true;
            }
            else if (Input.GetKeyDown(KeyCode.V))
            {
                key = "D";

                return true;
            }
            else if (Input.GetKeyDown(KeyCode.Q))
            {
                key = "L1";

                return true;
            }
            else if (Input.GetKeyDown(KeyCode.RightShift))
            {
                key = "L2";

                return true;
            }
        }
        
        return false;
    }

    public void actionBaoqi()
    {
        // Needs at least 100 rage. This method does not spend the rage; it sets isInAngry and
        // attaches an AngryBuff bound to the hero.
        if (cntl.angry >= 100)
        {
            cntl.isInAngry = true;
            
            AngryBuff buff = cntl.gameObject.AddComponent<AngryBuff>();
            buff.cntl = cntl;
        }
    }
    
    public void actionAttack(string skill, string key)
    {
        SkillSequenceAction action = GetComponent<SkillSequenceAction>();
        // While a sequence runs, a different key is stored as the sequence's next skill, and the
        // same key calls useNext. No mana is checked on this path.
        if (!canUseSkill)
        {
            if (action.key != key)
            {
                action.next_skill = skill;
                action.next_key = key;
            }
            else
            {
                action.useNext();
            }

            return;
        }

        Schemas.SkillConfigSkillsLvConfig config = SkillDataConfig.getInstance().findBySkillId(skill, 1);
        if (config == null)
        {
            return;
        }

        if (action != null)
        {
            // The same key with continuous steps left advances the sequence. For example, at step
            // 0 of a three-step skill, step 1's mp is charged (the press is dropped if mana is
            // short) and its publicCd is converted from milliseconds to seconds.
            if (action.key == key &&
                config.continuousSkill != null &&
                action.step < config.continuousSkill.Length - 1)
            {
                if (config.continuousSkill[action.step + 1].mp > 0)
                {
                	if (cntl.mp < config.continuousSkill[action.step + 1].mp)
                    {
                        return;
                    }

                	cntl.changeMp(-config.continuousSkill[action.step + 1].mp);
                }

                action.public_cd = config.continuousSkill[action.step + 1].publicCd / 1000.0f;
                action.useNext();

                return;
            }

            if (action.key != key)
            {
                // DestroyImmediate removes the old sequence at once, before the new one is added
                // below. The same key with no steps left is ignored.
                DestroyImmediate(action);
            }
            else
            {
                return;
            }
        }

        if (!usedTicketMap.ContainsKey(key))
        {
            usedTicketMap.Add(key, 0.0f);
        }

        // The time is recorded before the mana checks, so it is updated even when the skill then
        // fails for lack of mana.
        usedTicketMap[key] = Time.time;

        // The first continuous step's public cooldown holds whatever that step costs.
        float added_publicCD = config.continuousSkill != null ? config.continuousSkill[0].publicCd / 1000.0f : 0.0f;

        // When both lists are present, mana is charged for each first step once the hero has
        // enough for both, and the hurt-trigger public cooldown replaces the continuous one.
        if (config.continuousSkill != null && config.continuousSkill[0].mp > 0)
        {
            // For example, with continuous mp 10, hurt mp 15 and mana 20, the check 20 < 25 fails
            // and nothing is charged. With mana 30, 10 is charged, then 20 >= 15 lets 15 more be
            // charged, leaving 5.
            if (cntl.mp < config.continuousSkill[0].mp + (config.hurtTriggerSkill != null ? config.hurtTriggerSkill[0].mp : 0))
            {
                return;
            }

            cntl.changeMp(-config.continuousSkill[0].mp);
        }

        if (config.hurtTriggerSkill != null && config.hurtTriggerSkill[0].mp > 0)
        {
            if (cntl.mp < config.hurtTriggerSkill[0].mp)
            {
                return;
            }

            cntl.changeMp(-config.hurtTriggerSkill[0].mp);
            added_publicCD = config.hurtTriggerSkill[0].publicCd / 1000.0f;
        }

        // Continuous steps come first, then hurt-trigger steps. Ids without a template are
        // skipped, so later templates shift to lower indexes.
        List<SkillTemplate> templates = new List<SkillTemplate>();

        if (config.continuousSkill != null)
        {
            for (int i = 0; i < config.continuousSkill.Length; ++i)
            {
                SkillTemplate template =
                    SkillConfig.findSkill(config.continuousSkill[i].resourceId);
                if (template == null)
                {
                    continue;
                }

                templates.Add(template);
            }
        }

        if (config.hurtTriggerSkill != null)
        {
            for (int i = 0; i < config.hurtTriggerSkill.Length; ++i)
            {
                SkillTemplate template =
                    SkillConfig.findSkill(config.hurtTriggerSkill[i].resourceId);
                if (template == null)
                {
                    continue;
                }

                templates.Add(template);
            }
        }

        // 因为动作单元按相同的来组织的，整个技能的所有攻击都能使用第一个的
        SkillSequenceAction sequence = gameObject.AddComponent<SkillSequenceAction>();
        sequence.atoms = new List<SkillAtomTemplate>(templates[0].atoms);
        sequence.steps = templates.ToArray();
        // The key is stored so later presses can be compared against the running sequence.
        // canUseSkill is cleared once the sequence is enabled.
        sequence.step = 0;
        sequence.key = key;
        sequence.skill_id = skill;
        sequence.public_cd = added_publicCD;
        sequence.enable();
        canUseSkill = false;
    }
    
    /// <summary>
    /// Fills the sprite from 0 to 1 over cd milliseconds, polling every 0.05 s. For example, with
    /// cd 2000 the fill is 0.5 after 1 s. The coroutine ends once the fill reaches 1.
    /// </summary>
    private IEnumerator actionCD(int cd, UISprite button_sprite)
    {
        float start_time = Time.time;
        button_sprite.fillAmount = 0.0f;

        while (true)
        {
            button_sprite.fillAmount = (Time.time - start_time) / (cd / 1000.0f);
            if (button_sprite.fillAmount >= 1.0f)
            {
                break;
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// tools is static, so the last pad to start sets it for every pad.
    /// </summary>
    public virtual void start(PlayerControl cntl)
    {
        this.cntl = cntl;
        canControl = true;
		if(GameObject.Find("Stage")!=null)
		{
			InputPad.tools=GameObject.Find("Stage").GetComponentsInChildren<MapToolBehaviour>();
		}
    }

    public virtual void stop()
    {
        canControl = false;
    }
}
