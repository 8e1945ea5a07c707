/*
 * Runs one stage of a tollgate as a MonoBehaviour singleton: the static prepare builds the stage
 * prefab, NPCs, tiles and players and attaches this component, whose Start turns the stage's
 * configured monster entries into pending spawn records. Once player one exists, checkBornMonster
 * runs every second, releasing pending entries by appear mode into coroutines that spawn monsters
 * and group them by batch index, while onMonsterDead removes them again. When both lists are empty
 * the stage either reveals the portal to the next stage or ends with the result and score panels.
 * The same tick handles player death, with a gold-paid revival in single mode and a countdown in
 * two-player mode, and Update handles mid-game joining, paid revives, the pause menu and a
 * low-health overlay. Pausing and every menu path that resumes play must pair CancelInvoke of the
 * check with InvokeRepeating, and toggle enabled and the monsters' AI together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Schemas;


public class Zone : MonoBehaviour
{
    //当前关卡
    public static TollgateConfigTollgate tollgate;
    //当前关卡的场景或者地形的阶段(比如一个关卡的第一个场景叫A,B,C，那么第一个关卡下阶段就有A,B,C的含义)
    public static TollgateConfigTollgateStage stage;
	//生成的怪物队列列表(比如一个关卡里面有许多的怪物波)
    public List<ZoneMonsterBornInfo> monsters = new List<ZoneMonsterBornInfo> ();
	//生成的怪物波列表
    public List<ZoneMonsterBatchInfo> batchMonsters = new List<ZoneMonsterBatchInfo> ();
	//策划写的配置表里面与这个关卡阶段相关的数据
    public SceneMap scene;
	//因为共享场景，所以这里是单例
    public static Zone instance;
	//起始时间
    float start_time;
	//单人模式
    public static bool single = true;
	//是否能暂停
    public static bool isCanPause = true;
    //过关上一个波的索引是什么
    public int last_batch;
    //是否支持中途加入
    public bool can_join_in_game;

    /// <summary>
    /// True while actionSelect1P or actionSelect2P waits for a career choice, which keeps Update
    /// from starting a second selection coroutine; both coroutines clear it when they finish, and
    /// prepare resets it for a new stage.
    /// </summary>
    public static bool waittingFor2P;


    public static float last_visible_ticket;

    /// <summary>
    /// Start runs after prepare has assigned scene, because AddComponent calls Awake at once but
    /// Start only later, before this component's first Update, so scene.monster is already set
    /// here.
    /// </summary>
    void Start ()
    {
        // Stage start time; checkBornMonster subtracts it from Time.time to get the clearance time
        // in whole seconds for the score panel.
        start_time = Time.time;
        Resources.UnloadUnusedAssets ();
        //一进来就播放背景音乐
        MusicManager.getInstance ().play ("zone_bg2", true, 0.3f);
        //生成的怪物队列列表(比如一个关卡里面有许多的怪物波)
        foreach (SceneMapMonster monster in scene.monster) {
            // Each config entry gets its own record so actionAppearInRange can decrement the
            // remaining count without changing the shared config object held in raw.
            ZoneMonsterBornInfo info = new ZoneMonsterBornInfo ();
            info.raw = monster;
            info.count = info.raw.count;
            //同时策划的数据添加到这边方便后续操作
            monsters.Add (info);
        }



    }

    void Awake ()
    {
        //单例的典型写法
        instance = this;
    }

    void OnDestroy ()
    {
    }

    //给一个波的索引，找到这个波的具体bean
    ZoneMonsterBatchInfo findBatchInfo (int batchIdx)
    {
        // Returns null when no batch with that index exists, which is the case before its first
        // monster is created and after onMonsterDead has removed it once empty.
        return batchMonsters.Find (obj => obj.batchIdx == batchIdx);
    }
    //通过一个出生信息bean来（即策划挂载的对象）生成具体的怪物在场景里面
    void generateMonster (ZoneMonsterBornInfo born)
    {
        //判断是否有自定义的该特定怪物出生播放音乐
        if (!string.IsNullOrEmpty (born.raw.appear_play_MusicControl)) {
            float vo = MusicManager.getInstance ().getVolume ();
            MusicManager.getInstance ().play (born.raw.appear_play_MusicControl, true, vo);
        } else { //否则的话则看怪物是什么类型，是boss的话则播放专属boss的怪物出现的音乐
            // A config type of 1 switches the looping background track to damage_bg at the current
            // volume; other types leave the music unchanged.
            MonsterConfigMonster monster = MonsterConfig.findById (born.raw.id);
            if (monster.type == 1) {
                float vo = MusicManager.getInstance ().getVolume ();
                MusicManager.getInstance ().play ("damage_bg", true, vo);
            }
        }
        //看看怪物是否有自定义的出生电影
        if (!string.IsNullOrEmpty (born.raw.appear_play_movie)) {
            // The movie path is built as mp4/ plus appear_play_movie plus .mp4, with a black
            // background and hidden controls.
            Handheld.PlayFullScreenMovie ("mp4/" + born.raw.appear_play_movie + ".mp4", Color.black, FullScreenMovieControlMode.Hidden);
        }

        // Everything inside this callback runs when the monster asset is ready, so batch
        // registration happens per created monster rather than when generateMonster is called.
        MonsterConfig.createMonster (born.raw.id, (string name, UnityEngine.Object obj) => {
            GameObject monster = obj as GameObject;
            //根据策划的配置数据设定位置
            monster.transform.localPosition = new Vector3 (born.raw.x, born.raw.y, born.raw.z);
            monster.transform.localEulerAngles = Vector3.zero;
            // Each monster prefab needs a child named body; it is lowered 4 units and turned 90
            // degrees around Y relative to the root, which itself is placed at the configured x,
            // y, z.
            monster.transform.Find ("body").localPosition = new Vector3 (0, -4, 0);
            monster.transform.Find ("body").localEulerAngles = new Vector3 (0, 90, 0);
            monster.transform.Find ("body").localScale = Vector3.one;
            //设定怪物出生属性
            MonsterConfigMonster attr = MonsterConfig.findById (born.raw.id);
            // attr is looked up by the spawn id, then looked up again by its own id to give the
            // controller its attribute record; its name also becomes the player_name.
            monster.GetComponent<MonsterControl> ().attr = MonsterConfig.findById (attr.id + "");
            monster.GetComponent<BaseControl> ().id = born.raw.id;
            monster.GetComponent<MonsterControl> ().batchIdx = born.raw.idx;
            // Pre-incrementing the static counter gives every created monster a new monsterid; the
            // batch lists, onMonsterDead and findMonster all identify monsters by this value.
            monster.GetComponent<MonsterControl> ().monsterid = ++MonsterControl.monster_id_count;
            monster.GetComponent<MonsterControl> ().raw = born;
            monster.GetComponent<MonsterControl> ().player_name = attr.name;
			monster.GetComponent<MonsterControl> ().hasAi = true;
            //具体出生方式
            BaseAppearBehaviour behaviour = monster.AddComponent (Type.GetType (born.raw.appear_mono)) as BaseAppearBehaviour;
            //策划的配置数据fromStromgToParams
            behaviour.initWithParams (Config.fromStromgToParams (born.raw.appear_params));
            //将怪物加入到波里面去
            ZoneMonsterBatchInfo info = findBatchInfo (born.raw.idx);
            // A batch record is created lazily with the first monster of that index; onMonsterDead
            // deletes it when its id list empties, so batchMonsters holds only batches that still
            // have registered ids.
            if (info == null) {
                info = new ZoneMonsterBatchInfo ();
                info.batchIdx = born.raw.idx;
                batchMonsters.Add (info);
            }
            info.monsterIds.Add (monster.GetComponent<MonsterControl> ().monsterid);
        });
    }
    //挑战通过以后跳转下一个场景
    public void gotoNextStage ()
    {
        //更改数据
        PlayerControl player = Game.playerObject.GetComponent<PlayerControl> ();
        // Carries the live hp and mp into the persistent player data so they survive the scene
        // switch; the next stage is taken from the first entry of stage.nextId.
        Game.player.setHp (player.hp);
        Game.player.setMp (player.mp);

        //去下一个阶段
        LoadingPanel.tollgateStage = TollgateConfig.findStageById (tollgate.id, stage.nextId [0].id);
        LoadingPanel.type = LoadingEventType.EnterTollgate;
        // Stops the repeating checkBornMonster before the loading panel appears; unprepare then
        // destroys the NPCs, players and the Stage object, which takes this component with it.
        CancelInvoke ();
        //跳转过程中虚拟摇杆不显示摇杆操作
        EasyJoyStickController.instance.gameObject.SetActive (false);
        UIContainer.getInstance ().activePanel ("LoadingPanel", true, false);
        //清除挑战数据
        unprepare ();
    }

    IEnumerator actionRevivieCounter ()
    {
        // The counter is decremented before it is shown, so the label reads 8, 7 and so on down to
        // 0 with one second between steps, about nine seconds in all unless a pause panel holds
        // the loop.
        int counter = 9;
        //是否复活计数器正在工作
        isReviveCounter = true;
        //1单人创角色界面
        if (Game.playerType == GamePlayerType.P1) {
            // Single-player path: a dead player can still buy a revival for 30 gold by releasing
            // Return; the key is checked once per step, in the frame the label changes, and a
            // purchase ends the countdown early.
            HpPanel.instance.transform.Find ("Join/Counter").gameObject.SetActive (true);
            while (counter > 0) {
                counter--;
                PanelBase.setLabelText (HpPanel.instance.transform.Find ("Join"), "Counter", counter + "");
                //判断是否点击了enter键
                if (Game.playerObject.GetComponent<BaseControl> ().hp <= 0 && Input.GetKeyUp (KeyCode.Return) && Bag.gold >= 30) {
                    Bag.gold -= 30;
                    Config.saveFile ();
                    //刷新souvenir金钱数据
                    HpPanel.instance.updateGold ();
                    Game.playerObject.GetComponent<PlayerControl> ().revivie ();
                    HpPanel.instance.transform.Find ("Panel").gameObject.SetActive (true);
                    Game.reviveTimes ++;

                    break;
                }
                // The countdown freezes while PausePanel.instance is non-null, yielding every
                // frame until the pause panel is gone.
                yield return new WaitForSeconds(1);
                //如果暂停界面还存在的话，则不做操作

                while (PausePanel.instance != null) {
                    yield return null;
                }
            }
        }
        else { 
            // Two-player path: no purchase is offered here; Update handles each player's paid
            // revival with Return or Space while this countdown runs, because the mode is still
            // P2.
            HpPanel.instance.transform.Find ("Join/Counter").gameObject.SetActive (true);
            while (counter > 0) {
                counter--;
                PanelBase.setLabelText (HpPanel.instance.transform.Find ("Join"), "Counter", counter + "");
                yield return new WaitForSeconds(1);
                //如果暂停界面还存在的话，则不做操作
                while (PausePanel.instance != null) {
                    yield return null;
                }
            }
        }

        //复活计时结束后重新判断自己的状态
        if ((Game.playerObject == null || Game.playerObject.GetComponent<BaseControl> ().hp <= 0)
            && (Game.player2Object == null || Game.player2Object.GetComponent<BaseControl> ().hp <= 0)) {
            // If nobody is alive at the end, counting a missing player object as dead, the game
            // returns to the login scene and the cleanup below is skipped.
            Application.LoadLevel ("LoginScene");
            isReviveCounter = false;
            yield break;
        }


        //出钱不复活则则删除角色
        if (Game.playerObject != null && Game.playerObject.GetComponent<BaseControl> ().hp <= 0) {
            // A dead player who was not revived is destroyed; when mid-game joining is allowed,
            // the matching Join slot is shown so Update can let someone join again.
            Destroy (Game.playerObject);
            if (can_join_in_game) {
                HpPanel.instance.transform.Find ("Join/1").gameObject.SetActive (true);
            }

        }
        if (Game.player2Object != null && Game.player2Object.GetComponent<BaseControl> ().hp <= 0) {
            Destroy (Game.player2Object);
            if (can_join_in_game) {
                HpPanel.instance.transform.Find ("Join/2").gameObject.SetActive (true);
            }
        }
        //退回到单人状态
        Game.playerType = GamePlayerType.P1;
        // After dropping to single mode the countdown label and Join/3 are hidden, the camera is
        // rebuilt for one player, and the monster check that checkBornMonster cancelled before
        // starting this coroutine resumes two seconds later.
        HpPanel.instance.transform.Find ("Join/Counter").gameObject.SetActive (false);
        HpPanel.instance.transform.Find ("Join/3").gameObject.SetActive (false);


        //复活跳转视角正常
        processCamera ();
        //继续怪物波检测
        InvokeRepeating ("checkBornMonster", 2, 1f);



        isReviveCounter = false;
    }

    /// <summary>
    /// Loss path shared by the revive dialogs: the result panel opens as a loss and, when it
    /// finishes, saves the previous loading type, sets EnterCopy and returns to the login scene.
    /// </summary>
    void failedFinish ()
    {
        CopyResultPanel.win = false;
        CopyResultPanel.delegateFinish = () => {
            LoadingPanel.lastType = LoadingPanel.type;
            LoadingPanel.type = LoadingEventType.EnterCopy;
            Application.LoadLevel ("LoginScene");
        };
        UIContainer.getInstance ().activePanel ("CopyResultPanel", true);
    }

    /// <summary>
    /// Called once per second through InvokeRepeating. It first handles a cleared stage (no pending
    /// entries and no live batches) or releases pending entries, then checks player death on every
    /// tick.
    /// </summary>
    void checkBornMonster ()
    {
        //怪物队列为空，检查怪物波队列
        if (monsters.Count == 0) {
            //怪物波队列为空
            if (batchMonsters.Count == 0) {
                //查看现在关卡的阶段里面还有没下个阶段，有的话显示传送点
                if (stage.nextId [0].id != 0) {
                    // This block repeats every tick while the stage stays cleared: the portal NPC
                    // that prepare hid is found by npc_type 3 under _Npc, moved, scaled up and
                    // enabled, and the isPanelActive check keeps CopyGoPanel from being opened
                    // twice.
                    if (GameObject.Find("_Npc")!=null)
                    {
                        //找到npc
                        NpcControl[] npcs = GameObject.Find ("_Npc").GetComponentsInChildren<NpcControl> ();
                        //找到了传送点
                        NpcControl npc = Array.Find (npcs,obj=> {return obj.npc_template.npc_type==3;});
                        if (npc != null) {
                            //放到场景里面去
                            npc.transform.localPosition = new Vector3 (10, 0.7f, 2f);
                            npc.transform.localScale = Vector3.one;
                            npc.enabled=true;
                            //进入下一关卡UI提示
                            if (!UIContainer.getInstance ().isPanelActive ("CopyGoPanel")) {
                                UIContainer.getInstance ().activePanel ("CopyGoPanel", true, false);
                            }
                        }
                    }

                    //记录状态
                    if (Game.playerObject != null) {
                        // Also repeated every tick, copying hp, mp and angry into the persistent
                        // player records so the next stage starts from the latest values.
                        BaseControl playerControl = Game.playerObject.GetComponent<BaseControl> ();
                        //设置血量
                        Game.player.setHp (playerControl.hp);
                        Game.player.setMp (playerControl.mp);
                        Game.player.setAngry (playerControl.angry);
                    }

                    if (Game.player2Object != null) {
                        BaseControl player2Control = Game.player2Object.GetComponent<BaseControl> ();
                        Game.player2.setHp (player2Control.hp);
                        Game.player2.setMp (player2Control.mp);
                        Game.player2.setAngry (player2Control.angry);
                    }
		
                } else {//没有下个阶段怪物波队列要为空，且也怪物队列为空证明此阶段全部击败结束了，显示挑战成功ui

                    // The casts truncate combo time, monster presence time and clearance time to
                    // whole seconds before they feed the score panel.
                    int combo_duration_time =(int)ComboPanel.instance.combo_duration_time;
                    int duration_time = (int)total_monster_exist_time;
                    int total_time = (int)(Time.time - start_time);


                    // Example: 30 seconds of combo over 60 seconds of monster presence gives 100f
                    // * 30 / 60 = 50; the leading 100f makes the division a float division.
                    CopyScorePanel.mfcontinuSkillRote = 100f * combo_duration_time / duration_time;
					CopyScorePanel.mIclearanceTime = total_time;
					CopyScorePanel.mIhightDoubleHit = ComboPanel.instance.max_combo;


                    CopyResultPanel.win = true;
                    CancelInvoke ();
                    //挑战成功虚拟摇杆消失
                    EasyJoyStickController.instance.gameObject.SetActive(false);
                    //记录数据
                    Game.pass = true;
					// Whether this is the first clearance is read before the history is written.
					bool first_clear = CopyConfig.findCopyHistoryInfo (tollgate.id) == null;
					// The tollgate's history entry is written with the value 3 and saved to file
					// before the result panel opens.
					CopyConfig.updateCopyHistoryInfo(tollgate.id,3);
                    Config.saveFile ();
                    CopyResultPanel.win = true;
                    // Runs when the result panel finishes: on a first clearance openNewZone is set
                    // and, when next_copy is not 0, its id is stored as a string; next_copy 0 sets
                    // hasFinishAll on any clearance. The score panel opens afterwards.
                    CopyResultPanel.delegateFinish = () => {
                        if (first_clear) {
                            Game.openNewZone = true;
                            CopyConfigCopy zone = CopyConfig.findById (tollgate.id);
                            if (zone.next_copy == 0) {
                                Game.hasFinishAll = true;
                            } else {
                                Game.openNewZoneId = zone.next_copy + "";
                            }
                        } else {
                            CopyConfigCopy zone = CopyConfig.findById (tollgate.id);
                            if (zone.next_copy == 0) {
                                Game.hasFinishAll = true;
                            }
                        }
                         //显示评分UI
                        UIContainer.getInstance ().activePanel ("CopyScorePanel", true,true,true,false,false,false);
                    };
                    UIContainer.getInstance ().activePanel ("CopyResultPanel", true);
                    // Disabling the component stops Update, so join, revive and pause keys are
                    // ignored from here; CancelInvoke above has already stopped this repeating
                    // check.
                    enabled = false;
                    //关闭追踪AI
                    if (Game.playerObject != null) {
                        // GhostAction is removed at once from any surviving player object when the
                        // stage is won.
                        GhostAction action = Game.playerObject.GetComponent<GhostAction> ();
                        if (action != null) {
                            DestroyImmediate (action);
                        }
                    }
                    if (Game.player2Object != null) {
                        GhostAction action = Game.player2Object.GetComponent<GhostAction> ();
                        if (action != null) {
                            DestroyImmediate (action);
                        }
                    }
                }
            }
        } else {//怪物队列不为空
		    //随时间推移增加怒气和魔法
            if (Game.playerObject != null && Game.playerObject.GetComponent<PlayerControl> ().hp > 0) {
                // While entries are still pending, each living player gains angry_added rage and 1
                // + mp_added mana per tick, which is per second.
                PlayerControl playerControl = Game.playerObject.GetComponent<PlayerControl> ();
                playerControl.angry += playerControl.angry_added;
                playerControl.addMp (1 + playerControl.mp_added);
            }
            if (Game.player2Object != null && Game.player2Object.GetComponent<PlayerControl> ().hp > 0) {
                PlayerControl playerControl = Game.player2Object.GetComponent<PlayerControl> ();
                playerControl.angry += playerControl.angry_added;
                playerControl.addMp (1 + playerControl.mp_added);
            }

            //针对单个怪物的位置出生类型处理
            for (int i = 0; i < monsters.Count; i++) {
                // Entries are removed while iterating by index, so i is decremented after each
                // Remove to visit the element that slides into the same slot.
                ZoneMonsterBornInfo info = monsters [i];
                switch ((AppearMode)info.raw.appear_mode) {
                case AppearMode.AtOnce://某个怪物点出生
                    // AtOnce releases the entry on the first tick that sees it, whatever the
                    // player's position.
                    StartCoroutine (actionAppearInRange (info));
                    monsters.Remove (info);
                    i--;
                    break;
                case AppearMode.InRange:	//主角在某个范围内才出生
                    // The rectangle is centred on the spawn point in the x-z plane. Example: a
                    // spawn at x 10, z 4 with range 6 by 2 gives a rect from (7, 3) of size 6 by
                    // 2, so player one must stand within x 7 to 13 and z 3 to 5.
                    Rect rect = new Rect (info.raw.x - info.raw.appear_mode_in_range_x / 2, info.raw.z - info.raw.appear_mode_in_range_z / 2
                        , info.raw.appear_mode_in_range_x, info.raw.appear_mode_in_range_z);
                    // While player 1 is gone, the entry waits.
                    if (Game.playerObject != null && rect.Contains (new Vector2 (Game.playerObject.transform.position.x, Game.playerObject.transform.position.z))) {
                        StartCoroutine (actionAppearInRange (info));
                        monsters.Remove (info);
                        i--;
                    }
                    break;
                case AppearMode.OneByOne://连续出怪
                    // OneByOne waits on the entry whose idx equals prevIdx: it releases only once
                    // that entry is no longer pending and this entry's count plus the previous
                    // batch's live monsters is within appear_mode_one_by_one_reset. Example: reset
                    // 5, count 3; with 2 alive, 3 + 2 = 5 releases, with 3 alive it waits. A
                    // missing batch record counts as no live monsters.
                    ZoneMonsterBatchInfo last_batch = findBatchInfo (info.raw.prevIdx);
                    if (last_batch == null || info.count + last_batch.monsterIds.Count <= info.raw.appear_mode_one_by_one_reset) {
                        ZoneMonsterBornInfo last_info = monsters.Find (obj => obj.raw.idx == info.raw.prevIdx);
                        if (last_info == null) {
                            StartCoroutine (actionAppearInRange (info));
                            monsters.Remove (info);
                            i--;
                        }
                    }
                    break;
                }
            }
        }

        //主角死亡则判断是否花钱复活
        if (Game.playerType == GamePlayerType.P1 && Game.playerObject != null && Game.playerObject.GetComponent<BaseControl> ().hp <= 0) {
            // Single-mode death: a dialog chooses between a 30-gold revival, a trip to the shop or
            // the loss screen, while the CancelInvoke at the end of this block stops further ticks
            // until a revival restarts them.
            CopyResultPanel.win = false;
			//在不是无限模式的话，检查
            if (Game.gameMode != GameModeType.Endless) {
                MessagePanel.title = "是否复活，需要30个金币";
                MessagePanel.reset ();
                //点击确认
                MessagePanel.delegateConfirmButtonClick = () => {
                    //钱币是否足够
                    if (Bag.gold >= 30) {
                        // A successful revival deducts and saves the gold before revivie, hides
                        // the Join/1 slot, rebuilds the camera and restarts the check with a
                        // two-second delay.
                        Bag.gold -= 30;
                        Config.saveFile ();
                        //刷新souvenir金钱数据
                        HpPanel.instance.updateGold ();
                        Game.playerObject.GetComponent<PlayerControl> ().revivie ();
                        Game.reviveTimes ++;
                        HpPanel.instance.transform.Find ("Panel").gameObject.SetActive (true);
                        //左上角SouVenir显示主角复活数据状态纠正
                        HpPanel.instance.transform.Find ("Join/1").gameObject.SetActive (false);
                        //重新判断相机
                        processCamera ();
                        //继续怪物波检测
                        InvokeRepeating ("checkBornMonster", 2, 1f);
                    } else { //没钱跳到商店购物
                        // Not enough gold: the same MessagePanel is reset with a new title, and
                        // the confirm and cancel delegates set here replace the ones set for the
                        // revival question.
                        MessagePanel.title = "金币不足，是否从商城获得？";
                        MessagePanel.reset ();
                        //从商城获取钱币
                        MessagePanel.delegateConfirmButtonClick = () => {
                            // onClose refreshes the panels and calls Bag.equipFace for each
                            // present player, then re-reads gold: 30 or more revives as in the
                            // branch above, less ends the run through failedFinish; either way the
                            // joystick is shown again.
                            ShopPanel.directRecharge = true;
                            ShopPanel.onClose = () => {

                                //再次购买商品界面关闭刷新左上角状态栏数据
                                HpPanel.instance.updatePlayersSelectedCount ();
                                //刷新生命力数据
                                if (Game.playerObject != null) {
                                    Bag.equipFace (Game.playerObject.GetComponent<PlayerControl> ());
                                }
                                if (Game.player2Object != null) {
                                    Bag.equipFace (Game.player2Object.GetComponent<PlayerControl> ());
                                }
                                //刷新souvenir金钱数据
                                HpPanel.instance.updateGold ();
                                HpPanel.instance.initGoods ();


                                //购买钱够复活
                                if (Bag.gold >= 30) {
                                    Bag.gold -= 30;
                                    Config.saveFile ();
                                    //刷新souvenir金钱数据
                                    HpPanel.instance.updateGold ();
                                    Game.playerObject.GetComponent<PlayerControl> ().revivie ();
                                    Game.reviveTimes ++;
                                    HpPanel.instance.transform.Find ("Panel").gameObject.SetActive (true);
                                    //左上角SouVenir显示主角复活数据状态纠正
                                    HpPanel.instance.transform.Find ("Join/1").gameObject.SetActive (false);
                                    //重新判断相机
                                    processCamera ();
                                    //继续怪物波检测
                                    InvokeRepeating ("checkBornMonster", 2, 1f);
                                } else {//购买不够，还是回到登陆界面
                                    failedFinish ();
                                }
                                //虚拟摇杆的显示
                                EasyJoyStickController.instance.gameObject.SetActive(true);
                            };
                            // Before the shop opens, every item worn by each present player is
                            // taken off through Bag.unequip and GhostAction is removed.
                            if (Game.playerObject != null) {
                                //解除自己所扮演的主角的装备(并且phyiscalAttr属性相应减少)
                                Equip[] equipeds = Bag.findEquipEquipedByCareer (Game.player.getVocation ());
                                for (int i = 0; i < equipeds.Length; i++) {
                                    Bag.unequip (equipeds [i], Game.playerObject.GetComponent<PlayerControl> ());
                                }
                                if (Game.playerObject.GetComponent<GhostAction> () != null) {
                                    DestroyImmediate (Game.playerObject.GetComponent<GhostAction> ());
                                }
                            }
                            if (Game.player2Object != null) {
                                //解除自己所扮演的主角的装备(并且phyiscalAttr属性相应减少)
                                Equip[] equipeds = Bag.findEquipEquipedByCareer (Game.player2.getVocation ());
                                for (int i = 0; i < equipeds.Length; i++) {
                                    Bag.unequip (equipeds [i], Game.player2Object.GetComponent<PlayerControl> ());
                                }
                                if (Game.player2Object.GetComponent<GhostAction> () != null) {
                                    DestroyImmediate (Game.player2Object.GetComponent<GhostAction> ());
                                }
                            }
                            //从死亡重新购买转跳到商店
                            UIContainer.getInstance ().activePanel ("ShopPanel", true, false);
                        };
                        //取消按钮按钮结束
                        MessagePanel.delegateCancelButtonClick = () => {
                            failedFinish ();
                        };
                        UIContainer.getInstance ().activePanel ("MessagePanel", true);
                    }

                };
                //取消按钮按钮结束
                MessagePanel.delegateCancelButtonClick = () => {
                    failedFinish ();
                };
                UIContainer.getInstance ().activePanel ("MessagePanel", true);
            } else {//无限挑战
                CopyResultPanel.win = false;
                CopyResultPanel.delegateFinish = () => {
                    LoadingPanel.lastType = LoadingPanel.type;
                    LoadingPanel.type = LoadingEventType.EnterCopy;
                    Application.LoadLevel ("LoginScene");
                };
				//挑战失败ui显示
                UIContainer.getInstance ().activePanel ("CopyResultPanel", true);
            }
            // Stops the once-per-second check while the dialog or result panel is up; only the
            // revival paths start it again.
            CancelInvoke ();
        } else if (Game.playerType == GamePlayerType.P2) {//双人状态
            //检查一个玩家死亡状态复活
            if (Game.playerObject.GetComponent<BaseControl> ().hp <= 0) {
                // Two-player mode: a dead player's join slot is opened with index 0 for player one
                // or 1 for player two, on every tick while they stay dead.
                HpPanel.instance.openJoin (0);
            }
            if (Game.player2Object.GetComponent<BaseControl> ().hp <= 0) {
                HpPanel.instance.openJoin (1);
            }
            //两个玩家都死亡
            if (Game.playerObject.GetComponent<BaseControl> ().hp <= 0
                && Game.player2Object.GetComponent<BaseControl> ().hp <= 0) {
                //复活计数
                StopCoroutine ("actionRevivieCounter");
                // Started by name so the StopCoroutine call with the same string can stop a
                // running countdown first; CancelInvoke then ends the ticks, and
                // actionRevivieCounter restarts them if someone is still alive.
                StartCoroutine ("actionRevivieCounter");

                //取消怪物波检测
                CancelInvoke ();
            }
        }
    }

    //怪物波出怪
    IEnumerator actionAppearInRange (ZoneMonsterBornInfo born)
    {
		//一次性出怪数量
        for (int i = 0; i < born.raw.count;i++) {
			//切换怪物波索引
            if (last_batch != born.raw.idx) {
                // last_batch holds the most recently spawned batch index; in endless mode a change
                // shows RoundPanel with that index as the round number.
                last_batch = born.raw.idx;
				//无限模式显示波数
                if (Game.gameMode == GameModeType.Endless) {
                    RoundPanel.round = born.raw.idx;
                    UIContainer.getInstance ().activePanel ("RoundPanel", true, false);
                }
            }
            //生成怪物
            generateMonster (born);
            // count reaches 0 after the last spawn, and the wait of raw.delay seconds also follows
            // the last monster before the coroutine ends.
            born.count--;
			//两个怪间间的时间
            yield return new WaitForSeconds (born.raw.delay);
        }
        yield break;
    }


    /**
	 * 检查有玩家再选择玩家角色
	 */
    IEnumerator actionSelect2P ()
    {
        // Player two picks a career: K steps forward and H back through the career list with
        // wraparound, J confirms. Example with 3 careers: from index 2, K gives 0; from 0, H gives
        // 2.
        yield return new WaitForSeconds(0.5f);
        int sel = 0;
        Schemas.InitConfigCareer[] careers = CareerFoundConfigData.getInstance ().getCareerConfig ();
        HpPanel.instance.update2PVocation (careers [sel].id);
        while (true) {
            if (Input.GetKeyUp (KeyCode.K)) {
                sel++;
                if (sel > careers.Length - 1) {
                    sel = 0;
                }
                HpPanel.instance.update2PVocation (careers [sel].id);
            } else if (Input.GetKeyUp (KeyCode.H)) {
                sel--;
                if (sel < 0) {
                    sel = careers.Length - 1;
                }
                HpPanel.instance.update2PVocation (careers [sel].id);
            } else if (Input.GetKeyUp (KeyCode.J)) {
                // The mode becomes P2 before createPlayer2 runs, so the processCamera call inside
                // it attaches the two-player camera behaviour.
                Game.playerType = GamePlayerType.P2;
                Game.player2.setVocation (careers [sel].id);

                //生成第二个玩家
                createPlayer2 ();

                break;
            }
            yield return null;
        }
        // Cleared only after a confirmation; until then the loop yields every frame and Update
        // will not start another selection.
        waittingFor2P = false;
    }

    /**
	 * 检查再选择玩家角色
	 */
    IEnumerator actionSelect1P ()
    {
        // Same selection for a joining player one: LeftArrow raises the index, RightArrow lowers
        // it, Return confirms, and the mode is set to P2 here as well.
        yield return new WaitForSeconds(0.5f);
        int sel = 0;
        Schemas.InitConfigCareer[] careers = CareerFoundConfigData.getInstance ().getCareerConfig ();
        HpPanel.instance.update1PVocation (careers [sel].id);
        while (true) {
            if (Input.GetKeyUp (KeyCode.LeftArrow)) {
                sel++;
                if (sel > careers.Length - 1) {
                    sel = 0;
                }
                HpPanel.instance.update1PVocation (careers [sel].id);
            } else if (Input.GetKeyUp (KeyCode.RightArrow)) {
                sel--;
                if (sel < 0) {
                    sel = careers.Length - 1;
                }
                HpPanel.instance.update1PVocation (careers [sel].id);
            } else if (Input.GetKeyUp (KeyCode.Return)) {
                Game.playerType = GamePlayerType.P2;
                Game.player.setVocation (careers [sel].id);
                //生成第一个玩家
                createPlayer ();
                break;
            }
            yield return null;
        }
        waittingFor2P = false;
    }
    //生成第一个玩家
    void createPlayer ()
    {
        // Rebuilds player one at player two's current position, so player two must exist;
        // Game.initPlayer runs before the object is created.
        ResourceHelper.Instantiate (Game.getPrefabFromCareer (Game.player.getVocation ()), Game.getPrefabFromCareer (Game.player.getVocation ()), (objname, res) => {
            Game.initPlayer ();
            //身体
            GameObject player = Instantiate (res) as GameObject;
            player.name = "Player";
            player.transform.localScale = Vector3.one;
            //位置
            player.transform.localPosition = Game.player2Object.transform.localPosition;
            player.transform.localEulerAngles = Vector3.zero;
            player.transform.Find ("body").localEulerAngles = new Vector3 (0, 90, 0);
            PlayerControl playerControl = player.AddComponent<PlayerControl> ();
            //PlayerType
            playerControl.playerType = GamePlayerType.P1;
            Game.playerObject = player;
            player.SetActive (true);

			//默认的0位持武器待机动作动画，用这个0位替换掉自己所用的武器即为武器是根据自己所扮演的主角所佩戴的装备生成的
            playerControl.activeWeapon (0);

			//为每个玩家生成对应的装备，并用装备的待机动作动画将每个玩家默认的0号技能动作待机动作动画所代替
            Equip[] equipeds = Bag.findEquipEquipedByCareer (Game.player.getVocation ());
            // After the default weapon 0, each equipped item whose career matches player one's
            // vocation is activated as a weapon by its numeric id.
            for (int i = 0; i < equipeds.Length; i++) {
                EquipConfigEquip equip = EquipConfig.getInstance ().findById (int.Parse (equipeds [i].id));
                if (equip.career == Game.player.getVocation ()) {
                    playerControl.activeWeapon (int.Parse (equip.id));
                }
            }
            //脚底光圈
            ResourceHelper.Instantiate ("effect/jiaodiguangquan", "effect/jiaodiguangquan", (name, round_res) => {
                // Effects are parented to the player at its origin; the ring keeps the prefab's
                // own scale and rotation and is tinted red for player one and blue for player two.
                GameObject round = Instantiate (round_res) as GameObject;
                round.transform.parent = player.transform;
                round.transform.localScale = (round_res as GameObject).transform.localScale;
                round.transform.localPosition = new Vector3 (0, 0, 0);
                round.transform.localEulerAngles = (round_res as GameObject).transform.localEulerAngles;
                //把材质对象的某个属性值作出特殊处理
                round.renderer.material.SetColor ("_TintColor", Color.red);
            }, libImmediately: true);
            //传送进入技能效果
            ResourceHelper.Instantiate ("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
                GameObject obj = Instantiate (obj_res) as GameObject;
                obj.transform.parent = player.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localPosition = Vector3.zero;
            }, libImmediately: true);
            //人物配置完毕视角变化
            processCamera ();
        }, libImmediately: true);

    }

    /**
     * 生成第二个玩家
	 */
    void createPlayer2 ()
    {
        // Spawns player two at player one's position, so player one must exist; unlike
        // createPlayer, it calls Bag.equipFace after weapon 0 instead of activating weapons from
        // the equip list.
        ResourceHelper.Instantiate (Game.getPrefabFromCareer (Game.player2.getVocation ()), Game.getPrefabFromCareer (Game.player2.getVocation ()), (objname, res) => {
            Game.initPlayer2 ();

            GameObject player = Instantiate (res) as GameObject;
            player.name = "Player2";
            player.transform.localScale = Vector3.one;
            player.transform.localPosition = Game.playerObject.transform.localPosition;
            player.transform.localEulerAngles = Vector3.zero;
            player.transform.Find ("body").localEulerAngles = new Vector3 (0, 90, 0);
            PlayerControl playerControl = player.AddComponent<PlayerControl> ();
            playerControl.playerType = GamePlayerType.P2;
            Game.player2Object = player;
            player.SetActive (true);

			//默认的0位持武器待机动作动画，用这个0位替换掉自己所用的武器即为武器是根据自己所扮演的主角所佩戴的装备生成的
            playerControl.activeWeapon (0);
            Bag.equipFace (playerControl);

            //脚底光圈
            ResourceHelper.Instantiate ("effect/jiaodiguangquan", "effect/jiaodiguangquan", (name, round_res) => {
                GameObject round = Instantiate (round_res) as GameObject;
                round.transform.parent = player.transform;
                round.transform.localScale = (round_res as GameObject).transform.localScale;
                round.transform.localPosition = new Vector3 (0, 0, 0);
                round.transform.localEulerAngles = (round_res as GameObject).transform.localEulerAngles;
                round.renderer.material.SetColor ("_TintColor", Color.blue);
            }, libImmediately: true);
            //传送进入技能效果
            ResourceHelper.Instantiate ("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
                GameObject obj = Instantiate (obj_res) as GameObject;
                obj.transform.parent = player.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localPosition = Vector3.zero;
            }, libImmediately: true);
            //人物配置完毕视角变化
            processCamera ();
        }, libImmediately: true);
    }
    //相机视角变化
    static void processCamera ()
    {
        // Both camera-follow behaviours are removed from the main camera's parent before one is
        // added back, so repeated calls leave one follow behaviour: the single-player one in P1
        // mode, the two-player one otherwise.
        WatchPlayerBehaviour watch = Camera.main.transform.parent.GetComponent<WatchPlayerBehaviour> ();

        if (watch != null) {
            DestroyImmediate (watch);
        }
		
        Watch2PlayersBehaviour watch2 = Camera.main.transform.parent.GetComponent<Watch2PlayersBehaviour> ();
		
        if (watch2 != null) {
            DestroyImmediate (watch2);

        }
		
        if (Game.playerType == GamePlayerType.P1) {
            Camera.main.transform.parent.gameObject.AddComponent<WatchPlayerBehaviour> ();
        } else {
            Camera.main.transform.parent.gameObject.AddComponent<Watch2PlayersBehaviour> ();
        }
        
    }
    //暂停按键
    public void pause ()
    {

        // Does nothing while pausing is switched off or a message panel is open. Otherwise it
        // installs the six PausePanel option callbacks, freezes monsters, stops the spawn check,
        // hides the joystick and disables this component until a callback resumes play.
        if (isCanPause == false) {
            return;
        }
        if (MessagePanel.instance != null) {
            return;
        }
        // Each resuming callback undoes the end of pause in the same way: monsters back on,
        // component enabled, joystick shown and the check restarted after two seconds.
        PausePanel.option1Button = () => {
            activeAllMonsters (true);
            //将当前挑战场景的脚本恢复为可用状态
            enabled = true;
            //重启怪物波检测
            EasyJoyStickController.instance.gameObject.SetActive (true);
            InvokeRepeating ("checkBornMonster", 2, 1f);
        };
        PausePanel.option2Button = () => {
            ShopPanel.onClose = () => {
                //恢复显示玩家选中的角色数量
                HpPanel.instance.updatePlayersSelectedCount ();
                //刷新生命力数据
                if (Game.playerObject != null) {
                    Bag.equipFace (Game.playerObject.GetComponent<PlayerControl> ());
                }
                if (Game.player2Object != null) {
                    Bag.equipFace (Game.player2Object.GetComponent<PlayerControl> ());
                }
                //刷新souvenir金钱数据
                HpPanel.instance.updateGold ();
                HpPanel.instance.initGoods ();

                activeAllMonsters (true);
                //将当前挑战场景的脚本恢复为可用状态
                enabled = true;
                //重启怪物波检测
                EasyJoyStickController.instance.gameObject.SetActive (true);
                InvokeRepeating ("checkBornMonster", 2, 1f);
            };


            // Opening the shop from the pause menu first takes equipment off present players, as
            // the death-shop path does, and sets directModel; its onClose refreshes the panels and
            // then resumes play.
            if (Game.playerObject != null) {
                //解除自己所扮演的主角的装备(并且phyiscalAttr属性相应减少)
                Equip[] equipeds = Bag.findEquipEquipedByCareer (Game.player.getVocation ());
                for (int i = 0; i < equipeds.Length; i++) {
                    Bag.unequip (equipeds [i], Game.playerObject.GetComponent<PlayerControl> ());
                }
                if (Game.playerObject.GetComponent<GhostAction> () != null) {
                    DestroyImmediate (Game.playerObject.GetComponent<GhostAction> ());
                }
            }
            if (Game.player2Object != null) {
                //解除自己所扮演的主角的装备(并且phyiscalAttr属性相应减少)
                Equip[] equipeds = Bag.findEquipEquipedByCareer (Game.player2.getVocation ());
                for (int i = 0; i < equipeds.Length; i++) {
                    Bag.unequip (equipeds [i], Game.player2Object.GetComponent<PlayerControl> ());
                }
                if (Game.player2Object.GetComponent<GhostAction> () != null) {
                    DestroyImmediate (Game.player2Object.GetComponent<GhostAction> ());
                }
            }
            //直接替换购买商店物品
            ShopPanel.directModel = true;
            UIContainer.getInstance ().activePanel ("ShopPanel", true, false);
        };

        //判断是无限模式还是闯关模式退回到的地方不同
        PausePanel.option3Button = () => {
            // Endless mode returns to MainScene and other modes to SelectCopyScene, while option4
            // goes to the login scene; these paths replace the scene instead of resuming.
            if (Game.gameMode == GameModeType.Endless) {
                Application.LoadLevel ("MainScene");
            } else {
                Application.LoadLevel ("SelectCopyScene");
            }
        };
        PausePanel.option4Button = () => {
            Application.LoadLevel ("LoginScene");
        };
        PausePanel.option5Button = () => {

            SettingPanel.closeDelegate = () => {
                activeAllMonsters (true);
                //将当前挑战场景的脚本恢复为可用状态
                enabled = true;
                //重启怪物波检测
                EasyJoyStickController.instance.gameObject.SetActive (true);
                InvokeRepeating ("checkBornMonster", 2, 1f);
            };
            UIContainer.getInstance ().activePanel ("SettingPanel", true);
        };

        PausePanel.option6Button = () => {
            MessagePanel.title="是否确认退出游戏?";
            MessagePanel.reset();

            // Confirming the exit question quits the application; cancelling resumes play like the
            // other callbacks.
            MessagePanel.delegateConfirmButtonClick = () => {
                Application.Quit();
            };
            //取消按钮按钮结束
            MessagePanel.delegateCancelButtonClick = () => {
                activeAllMonsters (true);
                //将当前挑战场景的脚本恢复为可用状态
                enabled = true;
                //重启怪物波检测
                EasyJoyStickController.instance.gameObject.SetActive (true);
                InvokeRepeating ("checkBornMonster", 2, 1f);
            };
            UIContainer.getInstance().activePanel("MessagePanel",true);

        };
        activeAllMonsters (false);

        UIContainer.getInstance ().activePanel ("PausePanel", true, false);
        //取消怪物波检测
        CancelInvoke ("checkBornMonster");
        //虚拟摇杆不显示摇杆操作
        EasyJoyStickController.instance.gameObject.SetActive (false);
        // With the component disabled Update no longer runs, so the quit or home key check cannot
        // open a second pause panel.
        enabled = false;
    }

    /// <summary>
    /// Runs per frame while enabled: mid-game joining, paid revives in two-player mode, the pause
    /// keys and the low-health overlay.
    /// </summary>
    void Update ()
    {
        //允许中途加入
        if (can_join_in_game) {
            //检查有玩家加入
            if (!waittingFor2P && Game.playerType == GamePlayerType.P1 && Game.gameMode != GameModeType.Endless) {
                //有玩家让第二个玩家加入
                if (Game.player2Object == null && Input.GetKeyUp (KeyCode.Space)) {
                    // Space lets a second player pick a career while player two is absent, and
                    // Return does the same for an absent player one; waittingFor2P is set first so
                    // this branch stays closed while the coroutine runs.
                    waittingFor2P = true;
                    StartCoroutine (actionSelect2P ());
                }

                //有玩家让第一个玩家加入
                if (Game.playerObject == null && Input.GetKeyUp (KeyCode.Return)) { 
                    waittingFor2P = true;
                    StartCoroutine (actionSelect1P ());
                }


            }
        }
        
		//判断复活
        if (Game.playerType == GamePlayerType.P2 && Bag.gold >= 30) {
            // Each dead player revives with their own key, Return for player one and Space for
            // player two, for 30 gold that is deducted and saved to file before revivie is called.
            if (Game.playerObject != null && Game.playerObject.GetComponent<BaseControl> ().hp <= 0 && Input.GetKeyUp (KeyCode.Return)) {
                Bag.gold -= 30;
                Config.saveFile ();
                //刷新souvenir金钱数据
                HpPanel.instance.updateGold ();
                Game.playerObject.GetComponent<PlayerControl> ().revivie ();
                Game.reviveTimes ++;
                HpPanel.instance.transform.Find ("Panel").gameObject.SetActive (true);
                //仅关闭对应按键Join的1
                HpPanel.instance.transform.Find ("Join/1").gameObject.SetActive (false);

                //重新判断相机

                processCamera ();
            }
            // Both blocks can run in the same frame, each taking 30 gold, so the second checks the
            // gold again.
            if (Game.player2Object != null && Game.player2Object.GetComponent<BaseControl> ().hp <= 0 && Input.GetKeyUp (KeyCode.Space) && Bag.gold >= 30) {
                //消耗30个金币
                Bag.gold -= 30;
                Config.saveFile ();
                //刷新souvenir金钱数据
                HpPanel.instance.updateGold ();
                Game.player2Object.GetComponent<PlayerControl> ().revivie ();
                Game.reviveTimes ++;
                HpPanel.instance.transform.Find ("Panel2").gameObject.SetActive (true);
                //仅关闭对应按键Join的2
                HpPanel.instance.transform.Find ("Join/2").gameObject.SetActive (false);
                //重新判断相机
                processCamera ();
            }
        }
        //判断暂停
		//如果暂停页面不存在则直接按Esc键或者Home键呼出自定义的暂停页面
        if (PausePanel.instance == null && !UIContainer.getInstance ().isPanelActive ("MessagePanel")) {
            // The pause keys are ignored while a pause panel exists or a message panel is active.
            if (Game.isQuitKeyUp (true) || Game.isHomeKeyDown ()) {
                pause ();
            }
        }
        //屏幕覆盖动作
        bool can_screen_overlay = false;
        if (Game.playerObject != null && Game.playerObject.GetComponent<PlayerControl> ().hp > 0) {
            PlayerControl player = Game.playerObject.GetComponent<PlayerControl> ();
            // The low-health threshold is a tenth of maxhp: with maxhp 1000 the overlay triggers
            // at hp 100 or below, and dead players are excluded by the outer hp > 0 check.
            if (player.hp <= player.maxhp / 10f) {
                can_screen_overlay = true;
            }
        }
        if (Game.player2Object != null && Game.player2Object.GetComponent<PlayerControl> ().hp > 0) {
            PlayerControl player2 = Game.player2Object.GetComponent<PlayerControl> ();
            if (player2.hp <= player2.maxhp / 10f) {
                can_screen_overlay = true;
            }
        }
		//残血“涂满”屏幕
        if (can_screen_overlay) {
            ScreenOverlayAction.prepare (1f, 1f);
        }
    }

    public static float total_monster_exist_time;
    /// <summary>
    /// Set by actionRevivieCounter for the length of the countdown and cleared on both of its
    /// exits.
    /// </summary>
    public bool isReviveCounter;
	//可拾取的物品
    public static int gold;

    void OnGUI ()
    {
    }

    /// <summary>
    /// Removes a dying monster's id from its batch, deletes the batch once empty (which lets
    /// checkBornMonster see it as cleared) and rolls for a drop. Remove returns false for an id not
    /// in the batch, so a repeated call for the same monster neither deletes a batch nor rolls a
    /// second drop.
    /// </summary>
    public void onMonsterDead (MonsterControl cntl)
    {
        //查找怪物属于哪一波，死亡该波减去一个怪物
        ZoneMonsterBatchInfo batchInfo = findBatchInfo (cntl.batchIdx);
        if (batchInfo != null) {
			//去清单里移除
            if (batchInfo.monsterIds.Remove (cntl.monsterid)) {	
				//波的怪物数为0
                if (batchInfo.monsterIds.Count == 0) {//怪物计数器为空则删除
                    batchMonsters.Remove (batchInfo);
                }
                //根据物体的位置调用创建掉落物
                createDrop (101, cntl.transform.localPosition);
            }
        }
        
    }

    /// <summary>
    /// Searches the children of the _Monster object for the given monsterid; Array.Find returns
    /// null when none matches.
    /// </summary>
    public MonsterControl findMonster (int id)
    {
        MonsterControl[] monsters = GameObject.Find ("_Monster").GetComponentsInChildren<MonsterControl> ();
        return Array.Find (monsters, (obj) => {
            return obj.monsterid == id;
        });
    }

    /// <summary>
    /// Static entry point called before any Zone exists: sets the shared tollgate and stage, spawns
    /// the stage prefab with a Zone attached, the NPCs, the tiles and the players, then sets the
    /// time scale to 1.15 and allows pausing.
    /// </summary>
    public static void prepare (TollgateConfigTollgate tol, TollgateConfigTollgateStage tollgateStage)
    {
        tollgate = tol;
        stage = tollgateStage;
        Game.pass = false;
        //第二玩家没有选择角色
        waittingFor2P = false;

        // The stage id is turned into a string to look up the scene config, whose model names the
        // prefab under stages/.
        SceneMap scene = SceneMapConfig.findById (tollgateStage.id + "");
        ResourceHelper.Instantiate ("stages/" + scene.model, "stages/" + scene.model, (string objname, UnityEngine.Object res) => {
            // The Zone added here runs Awake immediately and becomes instance; scene is assigned
            // right after, before its Start runs.
            GameObject zone = Instantiate (res) as GameObject;
            zone.name = "Stage";
            zone.transform.localScale = (res as GameObject).transform.localScale;
            zone.transform.localPosition = Vector3.zero;
            zone.AddComponent<Zone> ().scene = scene;
        }, libImmediately: true);
        
        if (scene.npc != null) {

            foreach (SceneMapNpc npc in scene.npc) {
                NpcConfig.createNpc (npc.id, (name, obj) => {
                    GameObject object_npc = obj as GameObject;
                    object_npc.transform.localPosition = new Vector3 (npc.x, npc.y, npc.z);
                    object_npc.transform.localEulerAngles = new Vector3 (npc.eular_x, npc.eular_y, npc.eular_z);
                    object_npc.AddComponent<NpcControl> ().npc_template = NpcConfig.findById (npc.id);

                    //隐藏传送门npc
                    if (object_npc.GetComponent<NpcControl> ().npc_template.npc_type == 3) {
                        // Portal NPCs start at zero scale with their controller disabled;
                        // checkBornMonster shows them once the stage is cleared and a next stage
                        // exists.
                        object_npc.transform.localScale = Vector3.zero;
                        object_npc.GetComponent<NpcControl> ().enabled = false;
                    }

                });
            }
        }

        //生成场景的地形
        Scene.generateTile (tollgateStage.id + "");
		
        //玩家1放置
        ResourceHelper.Instantiate (Game.getPrefabFromCareer (Game.player.getVocation ()), Game.getPrefabFromCareer (Game.player.getVocation ()), (string objname, UnityEngine.Object res) => {
            // Player one is placed at the scene entry point; at the end of this callback the
            // once-per-second check starts through the static instance set by the Zone's Awake.
            GameObject player = Instantiate (res) as GameObject;
            player.name = "Player";
            player.transform.localScale = Vector3.one;
            player.transform.localPosition = new Vector3 (scene.entry_x, scene.entry_y, scene.entry_z);
            player.transform.localEulerAngles = Vector3.zero;
            player.transform.Find ("body").localEulerAngles = new Vector3 (0, 90, 0);
            PlayerControl playerControl = player.AddComponent<PlayerControl> ();
            //PlayerType
            playerControl.playerType = GamePlayerType.P1;
            // In P1 mode the camera is set here; in P2 mode the player-two callback below calls
            // processCamera instead.
            Game.playerObject = player;
            //P1视角变化
            if (Game.playerType == GamePlayerType.P1) {
                processCamera ();
            }
            player.SetActive (true);
            Bag.equipFace (playerControl);
            //脚底光圈
            ResourceHelper.Instantiate ("effect/jiaodiguangquan", "effect/jiaodiguangquan", (name, round_res) => {
                GameObject round = Instantiate (round_res) as GameObject;
                round.transform.parent = player.transform;
                round.transform.localScale = (round_res as GameObject).transform.localScale;
                round.transform.localPosition = new Vector3 (0, 0, 0);
                round.transform.localEulerAngles = (round_res as GameObject).transform.localEulerAngles;
                //把材质对象的某个属性值作出特殊处理
                round.renderer.material.SetColor ("_TintColor", Color.red);
            }, libImmediately: true);
            //传送进入技能效果
            ResourceHelper.Instantiate ("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
                GameObject obj = Instantiate (obj_res) as GameObject;
                obj.transform.parent = player.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localPosition = Vector3.zero;
            }, libImmediately: true);

            //循环检测怪物波
            instance.InvokeRepeating ("checkBornMonster", 2, 1f);
        }, libImmediately: true);
		
        // Player two is spawned only if the mode is already P2 when the stage is prepared, one
        // unit further along z than the entry point.
        if (Game.playerType == GamePlayerType.P2) { //2只会在最开始进场景的时候触发
            //玩家2放置
            ResourceHelper.Instantiate (Game.getPrefabFromCareer (Game.player2.getVocation ()), Game.getPrefabFromCareer (Game.player2.getVocation ()), (string objname, UnityEngine.Object res) => {
                GameObject player = Instantiate (res) as GameObject;
                player.name = "Player2";
                player.transform.localScale = Vector3.one;
                //位置偏移1米
                player.transform.localPosition = new Vector3 (scene.entry_x, scene.entry_y, scene.entry_z + 1);
                player.transform.localEulerAngles = Vector3.zero;
                player.transform.Find ("body").localEulerAngles = new Vector3 (0, 90, 0);
                PlayerControl playerControl = player.AddComponent<PlayerControl> ();
                //PlayerType
                playerControl.playerType = GamePlayerType.P2;
                Game.player2Object = player;
                player.SetActive (true);
                //玩家视角变化
                processCamera ();
                Bag.equipFace (playerControl);
                //脚底光圈
                ResourceHelper.Instantiate ("effect/jiaodiguangquan", "effect/jiaodiguangquan", (name, round_res) => {
                    GameObject round = Instantiate (round_res) as GameObject;
                    round.transform.parent = player.transform;
                    round.transform.localScale = (round_res as GameObject).transform.localScale;
                    round.transform.localPosition = new Vector3 (0, 0, 0);
                    round.transform.localEulerAngles = (round_res as GameObject).transform.localEulerAngles;
                    //把材质对象的某个属性值作出特殊处理
                    round.renderer.material.SetColor ("_TintColor", Color.blue);
                }, libImmediately: true);
                //传送进入技能效果
                ResourceHelper.Instantiate ("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
                    GameObject obj = Instantiate (obj_res) as GameObject;
                    obj.transform.parent = player.transform;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localEulerAngles = Vector3.zero;
                    obj.transform.localPosition = Vector3.zero;
                }, libImmediately: true);
            }, libImmediately: true);
        }
        //全局时间速度改变
        Time.timeScale = 1.15f;
        //是否能暂停改为true
        isCanPause = true;
    }
	//总怪物是否显示开关
    public void activeAllMonsters (bool act)
    {
        // Acts on every object tagged Monster that has a MonsterControl: pausing stops the fsm
        // before disabling the controller, resuming enables the controller before resuming the
        // fsm.
        GameObject[] monsters = GameObject.FindGameObjectsWithTag ("Monster");
        for (int i = 0; i < monsters.Length; i++) {
            MonsterControl controller = monsters [i].GetComponent<MonsterControl> ();
            if (controller != null) {
				//关闭怪物活动
                if (!act && controller.fsm != null) {//怪物AI暂停
                    controller.fsm.pause ();
                }
                controller.enabled = act;
				//打开怪物活动
                if (act && controller.fsm != null) {//怪物AI恢复
                    controller.fsm.resume ();
                }
            }
        }
    }
	//掉落几率
    public void createDrop (int id, Vector3 pos)
    {
		//在100随机数中小于60就不掉落物品
        if (UnityEngine.Random.Range (0, 100) < 60) {
            return;
        }
        int type = 0;
        // Drop chances per call: 60 of 100 rolls return at once, leaving 40%. Of those, 70% aim
        // for gold (type 2), dropped only while the static gold is 100 or less; the other 30% roll
        // again, 80% giving type 1 and 20% type 0. Overall that is about 28% gold attempts, 9.6%
        // type 1 and 2.4% type 0.
        if (UnityEngine.Random.Range (0, 100) < 70) {
            if (gold <= 100) {//设置掉落物品是否为金币
                type = 2;
            } else {
                return;
            }
        } else if (UnityEngine.Random.Range (0, 100) < 80) {
            type = 1;
        } else {
            type = 0;
        }
        ResourceHelper.Instantiate ("drop/drop", "drop/drop", (name, res) => {
            GameObject drop_obj = Instantiate (res) as GameObject;
            drop_obj.transform.parent = GameObject.Find ("Drop").transform;
            drop_obj.transform.name = "Drop" + id;
            drop_obj.transform.position = new Vector3 (pos.x, 0, pos.z);
            drop_obj.transform.localScale = Vector3.one;
            drop_obj.transform.localEulerAngles = Vector3.zero;
            // type indexes this array, so 0 loads drop/hp, 1 drop/mp and 2 drop/gold, and the
            // DropControl values set below follow the same mapping.
            string[] paths = new string[]{ "drop/hp", "drop/mp", "drop/gold" };
            ResourceHelper.Instantiate (paths [type], paths [type], (drop_name, drop_res) => {
                GameObject body_obj = Instantiate (drop_res) as GameObject;
                body_obj.transform.parent = drop_obj.transform.Find ("body");
                body_obj.transform.localPosition = Vector3.zero;
                body_obj.transform.localScale = Vector3.one;
                body_obj.transform.localEulerAngles = Vector3.zero;
                DropControl control = drop_obj.AddComponent<DropControl> ();
                if (type == 2) {
                    control.gold_added = 1;
                } else if (type == 0) {
                    // Integer Random.Range excludes its upper bound, so hp_added is 100 to 299 and
                    // mp_added 20 to 49, while a gold drop adds 1.
                    control.hp_added = UnityEngine.Random.Range (100, 300);
                } else {
                    control.mp_added = UnityEngine.Random.Range (20, 50);
                }
            }, libImmediately: true);
        }, libImmediately: true);
    }

	//销毁角色
    public static void unprepare ()
    {
		//销毁npc
        Destroy (GameObject.Find ("_Npc"));
        // Tears down what prepare built, by object name: the _Npc root, both players and Stage,
        // which holds this component; HpPanel is then marked uninitialised and CopyGoPanel hidden.
        if (GameObject.Find ("Player") != null) {
            Destroy (GameObject.Find ("Player"));
        }
        if (GameObject.Find ("Player2") != null) {
            Destroy (GameObject.Find ("Player2"));
        }
        Destroy (GameObject.Find ("Stage"));
        HpPanel.instance.inited = false;
        UIContainer.getInstance ().activePanel ("CopyGoPanel", false, false);	
    }
}
