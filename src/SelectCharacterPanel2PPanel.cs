/*
 * Runs two-player character selection. init puts both picks on career 0, marks the grid and starts
 * a per-second countdown. The arrow keys move player one and H/K move player two through the
 * career list with wraparound. Each selectPlayer moves that player's flag, sets the vocation on
 * Game.player or Game.player2, and restarts the coroutine that shows the model under Model1 or
 * Model2. Return, or the countdown reaching zero, runs actionEnter, which zooms both models and
 * after 1.5 s loads the scene for the game mode. Escape switches back to EnterPanel.
 */
using UnityEngine;
using System.Collections;
using Schemas;

public class SelectCharacterPanel2PPanel : MonoBehaviour {

	/// <summary>
	/// Holds the current career index for each player, slot 0 for player one and slot 1 for player
	/// two. It stays null until init runs, so init must come before Update or selectPlayer.
	/// </summary>
	public int[] sels;
	protected float[] last_key_ticket;	

	/// <summary>
	/// Seconds left on the countdown. actionCounter lowers it once per second and enters at zero,
	/// so 15 reaches 0 after 15 ticks.
	/// </summary>
	public int counter = 15;

	// Use this for initialization
	void Start () {
	
	}

	void OnDestroy () {
		deinit ();
	}

	public void deinit () {
		// Each of Model, Model1 and Model2 is checked for null, so a missing object is skipped
		// instead of being cleared.
		if (GameObject.Find("Model") != null)
		{
			PanelBase.clearGameObjects(GameObject.Find("Model").transform);
		}
		if (GameObject.Find("Model1") != null)
		{
			PanelBase.clearGameObjects(GameObject.Find("Model1").transform);
		}
		if (GameObject.Find("Model2") != null)
		{
			PanelBase.clearGameObjects(GameObject.Find("Model2").transform);
		}
	}

	void processJoyStick (int idx) {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			int selidx = sels[0] - 1;
			// Moving left from index 0 wraps to the last career. With 4 careers, 0 - 1 becomes 3.
			if (selidx < 0) {
				selidx = CareerFoundConfigData.getInstance().getCareerConfig().Length - 1;
			}
			selectPlayer (0, selidx);
		} else if (Input.GetKeyUp (KeyCode.H)) {
			int selidx = sels[1] - 1;
			if (selidx < 0) {
				selidx = CareerFoundConfigData.getInstance().getCareerConfig().Length - 1;
			}
			selectPlayer (1, selidx);
		} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
			int selidx = sels[0] + 1;
			// Moving right past the last career wraps to 0. With 4 careers, 3 + 1 becomes 0.
			if (selidx > CareerFoundConfigData.getInstance().getCareerConfig().Length - 1) {
				selidx = 0;
			}
			selectPlayer (0, selidx);
		} else if (Input.GetKeyUp (KeyCode.K)) {
			int selidx = sels[1] + 1;
			if (selidx > CareerFoundConfigData.getInstance().getCareerConfig().Length - 1) {
				selidx = 0;
			}
			selectPlayer (1, selidx);
		} else if (Input.GetKeyUp (KeyCode.Return)) {
			StartCoroutine (actionEnter());
		} else if (Input.GetKeyUp (KeyCode.Escape)) {
			UIContainer.getInstance().activePanel("EnterPanel", true, false, true, false, false, false);
			UIContainer.getInstance().activePanel("SelectCharacterPanel", false, false, true, false, false, false);
		}
	}
	
	void initItems () {
		InitConfigCareer[] careers = CareerFoundConfigData.getInstance().getCareerConfig();
		for (int i = 0; i < careers.Length; ++i) {
			// Items are found by a two-digit suffix, so career 5 maps to CharacterListItem05.
			Transform item = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",i));
			item.Find("Lock").gameObject.SetActive(false);
			item.Find ("Icon").GetComponent<UISprite>().color = Color.gray;
		}
	}

	IEnumerator actionShowPlayer1 () {
		// The slot is fixed at 0, so this coroutine always shows player one's model under Model1.
		int idx = 0;
		Transform model = idx == 0 ? GameObject.Find("Model1").transform : GameObject.Find("Model2").transform;

		Transform old_player = model.Find("Player");
		// An existing model shrinks to zero over 0.5 s before it is cleared, and then there is a
		// further 0.5 s wait.
		if (old_player != null) {
			TweenScale scale = old_player.GetComponent<TweenScale>();
			scale.from = Vector3.one;
			scale.to = Vector3.zero;
			scale.duration = 0.5f;
			scale.enabled = true;
			yield return new WaitForSeconds(0.5f);
			PanelBase.clearGameObjects (model);
		}

		yield return new WaitForSeconds(0.5f);

		int vocation = idx == 0 ? Game.player.getVocation() : Game.player2.getVocation();
		// Loading is asynchronous; the callback looks up Model1 again instead of reusing
		// model because the scene may have changed by the time it runs.
		ResourceHelper.Instantiate(Game.getPrefabFromCareer(vocation), Game.getPrefabFromCareer(vocation), (objname, res) => {
			GameObject player = Instantiate(res) as GameObject;
			player.name = "Player";
			player.transform.parent = (idx == 0 ? GameObject.Find("Model1").transform : GameObject.Find("Model2").transform);
			// The model starts at zero scale so the 1 s TweenScale grows it in. The looping 2 s
			// rotation has a 1 s delay, so it begins when the growth ends.
			player.transform.localScale = Vector3.zero;
			player.transform.localPosition = Vector3.zero;
			player.transform.localEulerAngles = Vector3.zero;
			player.transform.Find("body").localEulerAngles = new Vector3(0f, 0f, 0f);
			PreviewPlayerControl cntl = player.AddComponent<PreviewPlayerControl>();
			TweenScale scale = player.AddComponent<TweenScale>();
			scale.from = Vector3.zero;
			scale.to = Vector3.one;
			scale.duration = 1f;
			scale.enabled = true;

			TweenRotation rotate = player.AddComponent<TweenRotation>();
			rotate.delay = 1f;
			rotate.duration = 2f;
			rotate.from = Vector3.zero;
			rotate.to = new Vector3(0f, 360f, 0f);
			rotate.style = UITweener.Style.Loop;
			rotate.enabled = true;

			player.SetActive(true);
			Bag.equipFace(vocation, cntl);

			ResourceHelper.Instantiate("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
					GameObject eff1 = Instantiate(obj_res) as GameObject;
					// The entry effect is parented to the model, so it follows the model's scale
					// and rotation.
					eff1.transform.parent = player.transform;
					eff1.transform.localScale = Vector3.one;
					eff1.transform.localEulerAngles = Vector3.zero;
					eff1.transform.localPosition = Vector3.zero;
				});
		});
	}
	IEnumerator actionShowPlayer2 () {
		// This coroutine matches actionShowPlayer1 but uses slot 1, Model2 and Game.player2.
		int idx = 1;
		Transform model = idx == 0 ? GameObject.Find("Model1").transform : GameObject.Find("Model2").transform;
		
		Transform old_player = model.Find("Player");
		if (old_player != null) {
			TweenScale scale = old_player.GetComponent<TweenScale>();
			scale.from = Vector3.one;
			scale.to = Vector3.zero;
			scale.duration = 0.5f;
			scale.enabled = true;
			yield return new WaitForSeconds(0.5f);
			PanelBase.clearGameObjects (model);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		int vocation = idx == 0 ? Game.player.getVocation() : Game.player2.getVocation();
		ResourceHelper.Instantiate(Game.getPrefabFromCareer(vocation), Game.getPrefabFromCareer(vocation), (objname, res) => {
			GameObject player = Instantiate(res) as GameObject;
			player.name = "Player";
			player.transform.parent = (idx == 0 ? GameObject.Find("Model1").transform : GameObject.Find("Model2").transform);
			player.transform.localScale = Vector3.zero;
			player.transform.localPosition = Vector3.zero;
			player.transform.localEulerAngles = Vector3.zero;
			player.transform.Find("body").localEulerAngles = new Vector3(0f, 0f, 0f);
			PreviewPlayerControl cntl = player.AddComponent<PreviewPlayerControl>();
			TweenScale scale = player.AddComponent<TweenScale>();
			scale.from = Vector3.zero;
			scale.to = Vector3.one;
			scale.duration = 1f;
			scale.enabled = true;
			
			TweenRotation rotate = player.AddComponent<TweenRotation>();
			rotate.delay = 1f;
			rotate.duration = 2f;
			rotate.from = Vector3.zero;
			rotate.to = new Vector3(0f, 360f, 0f);
			rotate.style = UITweener.Style.Loop;
			rotate.enabled = true;
			
			player.SetActive(true);
			Bag.equipFace(vocation, cntl);
			
			ResourceHelper.Instantiate("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
				GameObject eff1 = Instantiate(obj_res) as GameObject;
				eff1.transform.parent = player.transform;
				eff1.transform.localScale = Vector3.one;
				eff1.transform.localEulerAngles = Vector3.zero;
				eff1.transform.localPosition = Vector3.zero;
			});
		});
	}
	
	void selectPlayer (int idx, int sel) {
		// The flag leaves the old item before sels changes and then appears on the new one.
		// PlayerFlag1 marks player one and PlayerFlag2 marks player two.
		Transform item = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",sels[idx]));
		item.Find("PlayerFlag" + (idx + 1)).gameObject.SetActive(false);
		sels[idx] = sel;
		InitConfigCareer[] careers = CareerFoundConfigData.getInstance().getCareerConfig();
		if (idx == 0) {
			Game.player.setVocation(careers [sel].id);
		} else {
			Game.player2.setVocation(careers [sel].id);
		}
		item = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",sels[idx]));
		item.Find("PlayerFlag" + (idx + 1)).gameObject.SetActive(true);
		// The sprite name joins the career's icon name and the player number, so an icon named "x"
		// gives "x_2" for player two.
		PanelBase.setSpriteName (transform, "Panel" + (idx + 1) + "/Name/Title", careers[sels[idx]].icon_name + "_" + (idx + 1));
		if (idx == 0) {
			// The coroutine is started by name so that StopCoroutine with the same name can halt a
			// pending show. The model root is then cleared and the show restarts, so only the
			// latest pick stays on screen.
			StopCoroutine("actionShowPlayer1");
			PanelBase.clearGameObjects (GameObject.Find("Model1").transform);
			StartCoroutine ("actionShowPlayer1");
		} else {			
			StopCoroutine("actionShowPlayer2");
			PanelBase.clearGameObjects (GameObject.Find("Model2").transform);
			StartCoroutine ("actionShowPlayer2");
		}
	}

	void actionCounter () {
		counter --;
		// The label always shows two digits, so 9 appears as "09".
		PanelBase.setLabelText (transform, "NoLabel", string.Format ("{0:00}", counter));
		if (counter <= 0) {
			// CancelInvoke stops further ticks before the entry starts.
			CancelInvoke();
			StartCoroutine(actionEnter());
		}
	}

	IEnumerator actionEnter () {
		// The countdown and the keys stop here, so nothing starts a second entry.
		CancelInvoke();
		enabled = false;
		Transform player = GameObject.Find ("Model1").transform.Find ("Player");
		Transform player2 = GameObject.Find ("Model2").transform.Find ("Player");
		// Each model that exists stops spinning, turns to 180 degrees on Y, grows to 1.6 times its
		// size over 1 s and plays "move".
		if (player != null) {
			player.GetComponent<TweenRotation>().enabled = false;
			player.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
			TweenScale tween_scale = player.gameObject.AddComponent<TweenScale>();
			tween_scale.from = Vector3.one;
			tween_scale.to = Vector3.one * 1.6f;
			tween_scale.duration = 1f;
			tween_scale.style = UITweener.Style.Once;
			tween_scale.enabled = true;

			PreviewPlayerControl cntl = player.GetComponent<PreviewPlayerControl>();
			cntl.anim.Play("move");
		}
		if (player2 != null) {
			player2.GetComponent<TweenRotation>().enabled = false;
			player2.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
			TweenScale tween_scale = player2.gameObject.AddComponent<TweenScale>();
			tween_scale.from = Vector3.one;
			tween_scale.to = Vector3.one * 1.6f;
			tween_scale.duration = 1f;
			tween_scale.style = UITweener.Style.Once;
			tween_scale.enabled = true;
			
			PreviewPlayerControl cntl = player2.GetComponent<PreviewPlayerControl>();
			cntl.anim.Play("move");
		}
		ResourceHelper.Instantiate("effect/chuansongjinru", "effect/chuansongjinru", (name, obj_res) => {
			// One loaded effect is cloned for each model that exists. The null checks repeat here
			// because either model may be absent.
			if (player != null) {
				GameObject eff1 = Instantiate(obj_res) as GameObject;
				eff1.transform.parent = player.transform;
				eff1.transform.localScale = Vector3.one;
				eff1.transform.localEulerAngles = Vector3.zero;
				eff1.transform.localPosition = Vector3.zero;
			}

			if (player2 != null) {
				GameObject eff2 = Instantiate(obj_res) as GameObject;
				eff2.transform.parent = player2.transform;
				eff2.transform.localScale = Vector3.one;
				eff2.transform.localEulerAngles = Vector3.zero;
				eff2.transform.localPosition = Vector3.zero;
			}
		});
		// The wait lets the zoom and the effect play before the scene changes.
		yield return new WaitForSeconds (1.5f);
		// Endless mode loads MainScene, a vs player type loads ArenaScene, and any other player
		// type loads SelectCopyScene.
		if (Game.gameMode == GameModeType.Endless) {
			LoadingPanel.type = LoadingEventType.EnterEndless;
			Application.LoadLevel("MainScene");			
		}
		else if (Game.playerType != GamePlayerType.vs) {
			Application.LoadLevel("SelectCopyScene");
		} else {
			LoadingPanel.type = LoadingEventType.EnterArena;
			Application.LoadLevel("ArenaScene");
		}
	}

	public void init() {
		// selectPlayer reads sels[idx] to find the old item, so the arrays must exist before the
		// two calls below.
		sels = new int[2];
		last_key_ticket = new float[2];
		initItems ();
		selectPlayer (0, 0);
		selectPlayer (1, 0);
		InvokeRepeating ("actionCounter", 1, 1);
	}
	
}
