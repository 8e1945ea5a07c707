/*
 * Drives stage selection for chapter "1". On activation it clears Zone.gold, loads that chapter's
 * stage list and selects stage 0, or after a pass the stage after the previous pick. Update polls
 * quit, select and left/right input. select hides the old grid cell and runs actionSelect, which
 * sweeps a Target marker across the grid before it shows the chosen cell and its name. enter
 * pulses the chosen cell, and 1.5 s later actionEnter stores that stage's tollgate config on
 * LoadingPanel, initializes both players and loads MainScene.
 */
using UnityEngine;
using System.Collections;
using Schemas;
using System.Collections.Generic;

public class CopyPanel : PanelBase {
	public static CopyPanel instance = null;
	public Schemas.CopyConfigCopy current_copy;//当前关卡配置
	public CopyBean[] beans;//每一个关卡打的次数
	public int count;//关卡的数量
	/// <summary>
	/// The field is static, so the index outlives this panel and initPanel can read the last chosen
	/// stage after a pass.
	/// </summary>
	public static int selected;//默认选中的ID
	public List<CopyConfigCopy> copy_list = new List<CopyConfigCopy>();
	protected float last_key_ticket;
	void Awake () {
		instance = this;
	}

	void Update () {
		base.onUpdate ();
		if (Game.isQuitKeyUp(false)) {
			quit();
		} else if (Game.isSelectKeyUp(false)) {
			enter ();
		}
		if (Input.GetAxis("Axis 1") == -1 || Input.GetAxis("Axis 5") == -1 || Input.GetKeyUp(KeyCode.LeftArrow)) {
			// A held direction moves at most once every 0.5 s. For example, a move at Time.time
			// 2.0 blocks the next one until Time.time 2.5.
			if (Time.time - last_key_ticket >= 0.5f) {
				int sel = selected - 1;
				if (sel >= 0) {
					select(sel);
				}
				last_key_ticket = Time.time;
			}
		} else if (Input.GetAxis("Axis 1") == 1 || Input.GetAxis("Axis 5") == 1 || Input.GetKeyUp(KeyCode.RightArrow)) {
			if (Time.time - last_key_ticket >= 0.5f) {
				int count = copy_list.Count;
				int sel = selected + 1;
				if (sel <= count - 1) {
					select (sel);
				}
				last_key_ticket = Time.time;
			}
		} 
	}

	public void select (int sel) {
		Transform grid = transform.Find ("Grid");
		// Grid children are named from 1, so index 0 maps to child "1".
		grid.Find ((selected + 1).ToString()).gameObject.SetActive (false);
		selected = sel;
		StartCoroutine (actionSelect ());
	}
	
	public void close () {
		UIContainer.getInstance().activePanel(name, false, false, true, false, false, false);
		UIContainer.getInstance().activePanel("ModePanel", true, false, true, false, false, false);
	}

	void OnDestroy () {
		Resources.UnloadUnusedAssets ();
	}

	public override void activePanel() {
		base.activePanel();
		Zone.gold = 0;
		initPanel();
	}
	
	public void SetValue (CopyConfigCopy copyConfig) {
		this.setLabelText ("PanelTop/NameLabel/Value", copyConfig.name);
		TweenAlpha tweenAlpha = transform.Find ("PanelTop/NameLabel").gameObject.AddComponent<TweenAlpha> ();
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.duration = 0.5f;
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.enabled = true;
	}
	
	public override void deactivePanel() {
		base.deactivePanel();
	}
	
	private void initPanel() {
		Transform grid = transform.Find ("Grid");
		SceneConfigScene sceneConfig = SceneConfig.findById("1");//通过章配置找到副本地图配置
		copy_list = CopyConfig.getCopyConfigList(sceneConfig.copy_group);//找到这一章的所有副本配置
		int sel = 0;
		// After a pass, selected + 1 picks the next stage; after the last one it stays on the last.
		if (Game.pass) {//通关
			sel = Mathf.Min(selected + 1, copy_list.Count - 1);//下一张图
		}
		// Every cell starts hidden, and actionSelect reveals only the chosen one.
		for (int i = 0; i < grid.childCount; i++) {
			grid.GetChild(i).gameObject.SetActive(false);
		}
		select (sel);
		
	}

	IEnumerator actionSelect () {
		Transform target = transform.Find( "Target");
		target.gameObject.SetActive(true);
		// Six slots are visited, skipping the selected one, at 0.2 s each, so the sweep takes
		// about 1 s before the result shows.
		for (int i = 0; i < 6; i++) {
			if (i == selected) {
				continue;
			}
			Transform target_grid = transform.Find(string.Format("Grid/{0}", i + 1));
			target.transform.position = target_grid.position;
			yield return new WaitForSeconds(0.2f);
		}
		Transform cur_select = transform.Find(string.Format("Grid/{0}", selected + 1));
		cur_select.gameObject.SetActive(true);
		target.position = cur_select.position;
		SetValue (copy_list [selected]);
	}

	public void quit () {
		Application.LoadLevel("LoginScene");
	}

	public void enter () {
		// A press while the entry is pending changes nothing.
		if (IsInvoking("actionEnter")) {
			return;
		}
		Transform grid = transform.Find("Grid");
		TweenAlpha alpha = grid.Find((selected + 1).ToString()).gameObject.AddComponent<TweenAlpha>();
		alpha.from = 1f;
		alpha.to = 0.3f;
		alpha.duration = 0.2f;
		alpha.style = UITweener.Style.PingPong;
		alpha.enabled = true;
		// The 1.5 s delay lets the pulse play before the scene loads.
		Invoke ("actionEnter", 1.5f);
	}

	void actionEnter () {
		LoadingPanel.tollgate = TollgateConfig.findById(copy_list[selected].id.ToString());
		// Entry begins at the tollgate's first stage.
		LoadingPanel.tollgateStage = LoadingPanel.tollgate.stage[0];
		Game.initPlayer();
		Game.initPlayer2();
		// The previous type is saved before EnterCopy replaces it.
		LoadingPanel.lastType = LoadingPanel.type;
		LoadingPanel.type = LoadingEventType.EnterCopy;
		Application.LoadLevel("MainScene");
	}

	void OnClick () {
		enter ();
	}
	
}
