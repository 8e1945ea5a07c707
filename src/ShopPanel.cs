/*
 * Runs a shop screen with three tabs chosen by type: 0 lists items bought with gold, 1 lists
 * equipment for one of two preview characters, and 2 lists six gold packs paid through the SDK.
 * activePanel resets state and calls initPanel, which builds the list through updateShopList.
 * Update turns pad input into moves of index, and updateShopItemSelected scrolls by page and
 * previews equipment. enter branches by tab into buy, buyEquip or buyGold, which change Bag, save
 * through Config.saveFile and refresh labels. Cells are named ItemNN from index+1, so
 * ShopPanelAction can map clicks back to index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ShopPanel : PanelBase
{
	/// <summary>
	/// When false, Update ignores all selection input; buyGold clears it until its result message
	/// is closed.
	/// </summary>
	public bool need_input = true;

	/// <summary>
	/// Active tab: 0 items, 1 equipment, and any other value is treated as the gold tab by
	/// updateShopList and enter.
	/// </summary>
	public int type = 0;
	/// <summary>
	/// Zero-based selected cell in a grid three cells wide, so index 4 is row 1, column 1; it also
	/// indexes the config arrays when buying.
	/// </summary>
	public int index = 0;
	/// <summary>
	/// Grid row shown at the top; the visible window is two rows, indices page*3 through page*3+5.
	/// </summary>
	public int page = 0;
  protected float last_pay_ticket = 0;

	protected Transform model;
	/// <summary>
	/// Index into the career config for the preview character; changeModel keeps it at 0 or 1, and
	/// equip_vocation records it as model_idx + 1.
	/// </summary>
	protected int model_idx = 0;
	/// <summary>
	/// Invoked once when the panel is deactivated and then cleared.
	/// </summary>
	static public OnButtonClick onClose = null;

	public static ShopPanel instance = null;

	/// <summary>
	/// Set before opening to land on the gold tab or to preview the player's own career;
	/// deactivePanel resets both.
	/// </summary>
	public static bool directRecharge = false;
	public static bool directModel = false;

	void Start()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		SDK sdk = SDK.create();
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
	}

	void Update()
	{
		ResourceLoader.getInstance().loadAll();

		// On the equipment tab, the scroll panel's local y picks the marker: at 60 or more the
		// previous-page sprite shows, otherwise the next-page one.
		if (type == 1) {
			Transform panel = transform.Find("ShopPanel/Panel");
			Vector3 pos = panel.transform.localPosition;
			if (pos.y >= 60) {
				transform.Find("LastPageSprite").gameObject.SetActive(true);
				transform.Find("NextPageSprite").gameObject.SetActive(false);
			} else {
				transform.Find("LastPageSprite").gameObject.SetActive(false);
				transform.Find("NextPageSprite").gameObject.SetActive(true);
			}
		}

		if (!need_input)
			return;
		// The selection stays put while a box that buys or equips it is open.
		if (MessagePanel.instance != null || ShopBuyCountPanel.instance != null || EquipMenuPanel.instance != null)
			return;
		
		if (MessagePanel.instance == null) {
			bool isAnyL1KeyDown = Game.isAnyL1KeyDown();
			bool isAnyR1KeyDown = Game.isAnyR1KeyDown();
			// L1 cycles the tab 0→1→2→0, R1 swaps the preview character, and only with neither are
			// quit and select checked, both on key release.
			if (isAnyL1KeyDown) {
				selectPage((type + 1) % 3);
			} else if (isAnyR1KeyDown) {
				changeModel();
			} else {
				if (Game.isQuitKeyUp())  {
					quit ();
				} else if (Game.isSelectKeyUp())  {
					enter ();
				}
			}
		}

		// Left from the first cell wraps to the last and puts page one row above it, e.g. 10
		// cells: index 9, page max(0, 9/3 − 1) = 2, showing rows 2 and 3.
		if (Game.isLeftArrow())  {
			index--;
			if (index < 0) {
				index = transform.Find("ShopPanel/Panel/ShopList").childCount - 1;
				page = Mathf.Max(0, index / 3 - 1);
			}
			updateShopItemSelected();
		} else if (Game.isRightArrow())  {
			// Right past the last cell wraps to the first and scrolls back to the top.
			index++;
			if (index > transform.Find("ShopPanel/Panel/ShopList").childCount - 1) {
				index = 0;
				page = 0;
			}
			updateShopItemSelected();
		} else if (Game.isUpArrow())  {
			// Up and down move a whole row of three and stay put when that would leave the grid,
			// e.g. index 1 ignores up, and with 5 cells index 2 ignores down.
			if (index > 2)
				index -= 3;
			updateShopItemSelected();
		} else if (Game.isDownArrow())  {
			int no = index + 3;
			if (no <= transform.Find("ShopPanel/Panel/ShopList").childCount - 1)
				index = no;
			updateShopItemSelected();
		}
	}

	public void updateGold()
	{
		setLabelText("GoldLabel/Value", "" + Bag.gold);
	}

	public void showModel()
	{
		// Drops any current preview at once and hides the spinner until the new model has loaded.
		if (GameObject.Find("Model3") != null) {
			DestroyImmediate(GameObject.Find("Model3/Player"));
			transform.Find("CharacterPanel/Spin").gameObject.SetActive(false);
		}

		// Loading is asynchronous: the callback parents the career's prefab under Model3, grows it
		// from zero to full scale over one second, then hooks up the spinner and attack value.
		ResourceHelper.Instantiate(Game.getPrefabFromCareer(CareerFoundConfigData.getInstance().getCareerConfig()[model_idx].id),
       Game.getPrefabFromCareer(CareerFoundConfigData.getInstance().getCareerConfig()[model_idx].id),
       (name, res) => { 
			GameObject player = GameObject.Instantiate(res) as GameObject;
			player.name = "Player";
			player.transform.parent = GameObject.Find("Model3").transform;
			player.transform.localScale = Vector3.zero;
			player.transform.localPosition = Vector3.zero;
			player.transform.localEulerAngles = Vector3.zero;
			player.transform.Find("body").localEulerAngles = new Vector3(0, 0,  0);

			PreviewPlayerControl cntl = player.AddComponent<PreviewPlayerControl>();


			TweenScale s = player.AddComponent<TweenScale>();
			s.from = Vector3.zero;
			s.to = Vector3.one;
			s.duration = 1f;
			s.enabled = true;

			player.SetActive(true);

			ResourceHelper.Instantiate("effect/chuansongjinru", "effect/chuansongjinru", (name1, obj_res) => { 
				// This effect loads separately, so the player may already have been destroyed,
				// e.g. by selectPage, before the callback runs.
				if (player == null)
					return;
				GameObject effect = GameObject.Instantiate(obj_res) as GameObject;
				effect.transform.parent = player.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.localEulerAngles = Vector3.zero;
				effect.transform.localPosition = Vector3.zero;
			}, true);

			transform.Find("CharacterPanel/Spin").gameObject.SetActive(true);
			transform.Find("CharacterPanel/Spin").GetComponent<SpinRoleModel>().target = player.transform;

			updateModelValue();
			}, true);
	}

	public void updateModelValue()
	{
		Schemas.InitConfigCareer cc = CareerFoundConfigData.getInstance().getCareerConfig()[model_idx];

		// Attack is the career's base value plus the value of each piece this career has equipped
		// whose config type is 3, e.g. base 40 plus one such piece worth 15 shows 55.
		int atk = cc.atk;
		Equip[] equips = Bag.findEquipEquipedByCareer(cc.id);
		for (int i = 0; i < equips.Length; ++i) {
			Schemas.EquipConfigEquip config = EquipConfig.getInstance().findById(int.Parse(equips[i].id));
			if (config.type == 3) {
				atk += Bag.getValue(equips[i]);
			}
		}
		setLabelText(transform, "CharacterPanel/AttackValue", "" + atk);
	}

	override public void activePanel()
	{
		base.activePanel();

		isPersisten = true;

		// Each opening starts on tab 0 at the first cell unless initPanel's direct flags switch
		// the tab.
		type = 0;
		index = 0;
		page = 0;

		initPanel();
	}

	override public void deactivePanel()
	{
		base.deactivePanel();

		// Removes the preview, fires onClose once, then clears the direct flags and the callback
		// so the next opening starts plain.
		if (GameObject.Find("Model3") != null) {
			Destroy(GameObject.Find("Model3/Player"));
		}

		if(null != onClose)
		{
			onClose();
		}

		directRecharge = false;
		directModel = false;

		onClose = null;
	}

	private void buy(int count = 1, bool need_confirm = false)
	{
		Schemas.ItemConfigItem cc = ItemConfig.getInstance().getAll()[index];
		if (need_confirm == false) {
			// Total price is unit gold times count, e.g. 30 gold × 4 needs at least 120; the item
			// is taken from ItemConfig by the same index as its cell.
			if (Bag.gold >= cc.gold * count) {
				activeBuyEffect();

				SoundManager.getInstance().play(gameObject, "ui_get", false, false, false, 1f);

				Bag.gold -= cc.gold * count;
				setLabelText("GoldLabel/Value", "" + Bag.gold);
				// The config type doubles as the bag's ItemType; the bag list is rebuilt and the
				// save written only after gold and count change.
				Bag.updateCount((ItemType)cc.type, count);

				updateBagItem();

				Config.saveFile();
			} else {
				MessagePanel.title = "金币不足，请充值";
				MessagePanel.reset();
				// Confirming the low-gold message jumps to the gold tab at its first cell.
				MessagePanel.delegateConfirmButtonClick = 
						() => { 
							type = 2;
							page = 0;
							index = 0;

							updateShopList();
						};

				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
			}
		} else {
			// With confirmation the count dialog calls back into buy with need_confirm false, so
			// the purchase itself always runs in the branch above.
			ShopBuyCountPanel.reset();
			ShopBuyCountPanel.delegateConfirmButtonClick = 
				() => {
					buy(ShopBuyCountPanel.count, false);
				};
			ShopBuyCountPanel.delegateCancelButtonClick = 
				()=>{
					// Cancelling only reactivates this panel's GameObject.
					this.gameObject.SetActive(true);
				};

			UIContainer.getInstance().activePanel("ShopBuyCountPanel", true, true, true, false, false, false);
		}
	}

	private void activeBuyEffect()
	{
		// Finds the selected cell by the same ItemNN name the list builders use, e.g. index 0 →
		// Item01, and plays a buy effect on its background that removes itself after 2 seconds.
		Transform item = transform.Find("ShopPanel/Panel/ShopList/" + string.Format("Item{0:00}", index + 1));
		ResourceHelper.Instantiate("effect/buy", "effect/buy", (name, res) => {
			GameObject effect = GameObject.Instantiate(res) as GameObject;
			effect.transform.parent = item.Find("Background");
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			effect.transform.localEulerAngles = Vector3.zero;
			DelayDestroyObjectAction ac = effect.AddComponent<DelayDestroyObjectAction>();
			ac.duration = 2;
			ac.enable();
		}, true);
	}

	public void buyEquip(bool need_confirm = false)
	{
		Schemas.EquipConfigEquip cc = EquipConfig.getInstance().findByCareer(CareerFoundConfigData.getInstance().getCareerConfig()[model_idx].id)[index];
		Equip equip = Bag.findEquipById(cc.id);

		// enter always passes true: an unbought piece asks for confirmation whose button calls
		// back with false, while an owned piece opens EquipMenuPanel instead.
		if (need_confirm) {
			if (equip == null || equip.buyed == false) {
				MessagePanel.title = "购买【" + cc.name + "】，需要花费 " + cc.gold + "金币。";
				MessagePanel.reset();
				MessagePanel.delegateConfirmButtonClick = 
					() => { 
						buyEquip(false);
					};

				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
			} else {
				EquipMenuPanel.equip = equip;
				UIContainer.getInstance().activePanel("EquipMenuPanel", true, true, true, false, false, false);
			}
			return;
		}
    
		// Without confirmation, an unbought piece is paid for, and an owned piece toggles between
		// worn and not worn for the current character.
		if (equip == null || equip.buyed == false) {
			if (Bag.gold >= cc.gold) {
				activeBuyEffect();

				SoundManager.getInstance().play(gameObject, "ui_get", false, false, false, 1f);

				Bag.gold -= cc.gold;
				setLabelText("GoldLabel/Value", "" + Bag.gold);

				Bag.setEquipBuyed(cc.id);
				updateEquipItem(index, cc);

				Config.saveFile();
			} else {
				MessagePanel.title = "金币不足，请充值";
				MessagePanel.reset();
				MessagePanel.delegateConfirmButtonClick = 
					() => { 
						type = 2;
						page = 0;
						index = 0;

						updateShopList();
					};

				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
			}
		} else {
			if (equip.equip) {
				// equip_vocation holds the 1-based character wearing the piece, so a piece worn by
				// the other character can't be changed from here.
				if (equip.equip_vocation != model_idx + 1) {
					MessagePanel.title = "【" + cc.name + "】已被占用，请先卸下！";
					MessagePanel.reset();
					MessagePanel.delegateConfirmButtonClick = 
						() => { 
						};

					UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
					return;
				} else {
					// Taking a piece off resets its wearer to 0 and refreshes the preview's face
					// through Bag.equipFace.
					equip.equip = false;
					equip.equip_vocation = 0;
					updateEquipItem(index, cc);

					PreviewPlayerControl cntl = GameObject.Find("Model3/Player").GetComponent<PreviewPlayerControl>();
					Bag.equipFace(model_idx + 1, cntl);

					Config.saveFile();
				}
			} else {
				// Before equipping, every piece in this career list that the same character wears
				// with the same career value is taken off, so the new piece replaces it.
				Schemas.EquipConfigEquip[] ec = EquipConfig.getInstance().findByCareer(CareerFoundConfigData.getInstance().getCareerConfig()[model_idx].id);
				for (int i = 0; i < ec.Length; ++i) {
					Equip e = Bag.findEquipById(ec[i].id);
					if (e != null && e.equip == true && e.equip_vocation == model_idx + 1 && ec[i].career == cc.career) {
						e.equip = false;
						updateEquipItem(i, ec[i]);
					}
				}
				equip.equip = true;
				equip.equip_vocation = model_idx + 1;
				updateEquipItem(index, cc);

				PreviewPlayerControl cntl = GameObject.Find("Model3/Player").GetComponent<PreviewPlayerControl>();
				Bag.equipFace(model_idx + 1, cntl);

				Config.saveFile();
			}
		}
	}

	IEnumerator actionCheckPayResponse()
	{
      yield return null;
	}

	private void buyGold()
	{
		StartCoroutine("actionCheckPayResponse");
		// Input stays off until the result message is closed.
		need_input = false;

		float cny = 0;
		int add_gold = 0;

		// Price and gold per pack, e.g. index 2 asks 5 and grants 600; this table must match
		// addGoldItem's, which is what the player sees.
		switch (index) {
		case 0: cny = 1;	add_gold = 100;	break;
		case 1: cny = 2;	add_gold = 200;	break;
		case 2: cny = 5;	add_gold = 600;	break;
		case 3: cny = 10;	add_gold = 1300;break;
		case 4: cny = 20;	add_gold = 2800;break;
		case 5: cny = 30;	add_gold = 4500;break;
		}
    
    
    // The SDK reports through this callback; only on success is gold added, saved and shown, and
    // either way a message with a single close button restores input.
    SDK.instance.payApply(cny.ToString(), add_gold + "金币", cny, (isOk, billno, payment, error_msg)=> {
      StopCoroutine("actionCheckPayResponse");

      if (isOk) {
        Bag.gold += add_gold;
        Config.saveFile();
        setLabelText("GoldLabel/Value", "" + Bag.gold);
        
        MessagePanel.title = "支付(" + payment + "元)成功,现有金币:" + Bag.gold;

        SoundManager.getInstance().play(gameObject, "ui_get", false, false, false, 1f);
      } else {
        MessagePanel.title = "支付失败，请联系客服！";
      }
      
      MessagePanel.reset();
      MessagePanel.confirmButtonTitle = "关闭";
      MessagePanel.delegateConfirmButtonClick = () => {
        need_input = true;
      };
      MessagePanel.delegateCancelButtonClick = () => { need_input = true; };
      MessagePanel.hideCancelButton = true;
      UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
    });
	}

	public void updateShopItemSelected()
	{
		Transform pl = transform.Find("ShopPanel/Panel/ShopList");

		// Scrolls at most one row per call: with page 0 the window holds indices 0–5, so reaching
		// 6 bumps page to 1, and from page 1 going to 2 drops it back to 0; the list is then
		// offset by cellHeight × page.
		int page_down = page * 3;
		int page_up = page_down + 6;
		if (index < page_down) {
			page--;
		}
		else if (index >= page_up) {
			page++;
		}

		UIGrid grid = pl.GetComponent<UIGrid>();
		pl.transform.localPosition = new Vector3(0, grid.cellHeight * page, 0);

		// Turning on the cell's toggle marks it selected.
		pl.transform.Find(string.Format("Item{0:00}", index + 1)).GetComponent<UIToggle>().value = true;

		if (type == 1) {
			Schemas.EquipConfigEquip cc = EquipConfig.getInstance().findByCareer(CareerFoundConfigData.getInstance().getCareerConfig()[model_idx].id)[index];

			// On the equipment tab the preview wears the selection: the old body_buff is removed,
			// pieces with a non-zero career show as weapons, and others except id 14 load an
			// effect from id minus 10, e.g. id 12 → effect/buff_2, named body_buff so the next
			// selection removes it.
			if (GameObject.Find ("Model3/Player") != null) {
				// equip 
				PreviewPlayerControl cntl = GameObject.Find ("Model3/Player").GetComponent<PreviewPlayerControl> ();
				if (cntl.transform.Find ("body_buff") != null) {
					DestroyImmediate (cntl.transform.Find ("body_buff").gameObject);
				}
				
				if (cc.career != 0) {
					// 武器
					cntl.activeWeapon (int.Parse (cc.id));
				} else {
					if (cc.id != "14") {
						// 铠甲
						string path = "effect/buff_" + (int.Parse (cc.id) - 10);
						
						ResourceHelper.Instantiate (path, path, (name, res) => { 
							GameObject effect = GameObject.Instantiate (res) as GameObject; 
							effect.transform.parent = cntl.transform; 
							effect.transform.name = "body_buff"; 
							effect.transform.localPosition = Vector3.zero; 
							effect.transform.localEulerAngles = Vector3.zero; 
							effect.transform.localScale = Vector3.one; 
						}, true);
					}
				}
			}
		}
	}

	private void updateBagItem()
	{
		Transform bl = transform.Find("Bag/BagList");
		// Rebuilds the whole bag list from Bag.getAll and asks the grid to lay the cells out
		// again.
		clearGameObjects(bl);

		Item[] values = Bag.getAll();

		for (int i = 0; i < values.Length; ++i) {
			addBagItem(i, values[i]);
		}
		UIGrid grid = bl.GetComponent<UIGrid>();
		grid.repositionNow = true;
	}

	private void addShopItem(int index, Schemas.ItemConfigItem item)
	{
		GameObject res = addGameObjectToParent(transform.Find("ShopPanel/Panel/ShopList"), "prefab/ui/ShopItem", 
       string.Format("Item{0:00}", index + 1));

		// The first cell starts with its toggle on as the default selection.
		if (index == 0) {
			res.GetComponent<UIToggle>().value = true;
		}
		
		res.AddComponent<ShopPanelAction>();

		setLabelText(res.transform, "Label", item.name);
		setLabelText(res.transform, "Price/Label", "" + item.gold);
		// Icons use the item type in two digits, e.g. type 3 → sprite 03.
		setSpriteName(res.transform, "Panel/Icon", string.Format("{0:00}", item.type));
		setLabelText(res.transform, "Remark", "" + item.remark);
	}

	private void addEquipItem(int index, Schemas.EquipConfigEquip item)
	{
		GameObject res = addGameObjectToParent(transform.Find("ShopPanel/Panel/ShopList"), "prefab/ui/ShopItem", 
       string.Format("Item{0:00}", index + 1));
		res.AddComponent<ShopPanelAction>();
		if (index == 0) {
			res.GetComponent<UIToggle>().value = true;
		}

    // Text and status are filled by updateEquipItem, which buyEquip also calls to refresh a single
    // cell.
    updateEquipItem(index, item);
	}

	private void addGoldItem(int index)
	{
		int cny = 0;
		int add_gold = 0;
		string remark = string.Empty;
		string title = string.Empty;
		
		switch (index) {
		case 0: cny = 1;add_gold = 100;break;
		case 1: cny = 2;add_gold = 200;break;
		case 2: cny = 5;add_gold = 600;break;
		case 3: cny = 10;add_gold = 1300;break;
		case 4: cny = 20;add_gold = 2800;break;
		case 5: cny = 30;add_gold = 4500;break;
		}

		title = add_gold + "金币";
		// Title and remark come from the same table as buyGold, e.g. index 0 offers 100 gold for
		// 1.
		remark = cny + "元兑换" + add_gold + "金币";

		GameObject res = addGameObjectToParent(transform.Find("ShopPanel/Panel/ShopList"), "prefab/ui/ShopGoldItem", string.Format("Item{0:00}", index + 1));

		if (index == 0) {
			res.GetComponent<UIToggle>().value = true;
		}

		setLabelText(res.transform, "Label", "" + title);
		setSpriteName(res.transform, "Panel/Icon", string.Format("gold_{0}", index + 1));
		setLabelText(res.transform, "Remark", "" + remark);
	}

	private void addBagItem(int index, Item item)
	{
		GameObject res = addGameObjectToParent(transform.Find("Bag/BagList"), "prefab/ui/BagItem", 
       string.Format("Item{0:00}", index + 1));
		res.AddComponent<ShopPanelAction>();

		Schemas.ItemConfigItem cc = ItemConfig.getInstance().findByType((int)item.type);
		// A bag cell shows only the count and icon, e.g. 5 of type 2 shows x5 with sprite 02.
		string label = string.Format("x" + item.count);
		setLabelText(res.transform, "Label", "" + label);
		setSpriteName(res.transform, "Panel/Icon", string.Format("{0:00}", (int)item.type));
	}

	private void updateEquipItem(int index, Schemas.EquipConfigEquip item)
	{
		Transform res = transform.Find("ShopPanel/Panel/ShopList").Find(string.Format("Item{0:00}", index + 1));

		setLabelText(res, "Label", item.name);
		setLabelText(res, "Price/Label", "" + item.gold);
		setSpriteName(res, "Panel/Icon", string.Format("{0}", item.id));

		string status = string.Empty;

		Equip equip = Bag.findEquipById(item.id);

		// Status text carries colour tags: red for unbought, blue for owned but not worn, grey for
		// worn by the other character, green for worn by this one.
		if (equip == null || equip.buyed == false) {
			status = "[ee4444]未购买[-]";
		} else {
			if (equip.equip == false) {
        status = "[5555ee]未装备[-]";
      } else {
				if (equip.equip_vocation != model_idx + 1) {
					status = "[222222]已占用[-]";
				} else {
          status = "[44ee44]已装备[-]";
				}
			}
		}

		setLabelText(res, "Remark", item.remark);
		setLabelText(res, "Status", status);

		// The QiangHua label is shown only when the value is above 1.
		if (equip != null && equip.qianghua > 1) {
			setLabelText(res, "QiangHua", "+" + equip.qianghua);
			res.Find("QiangHua").gameObject.SetActive(true);
		}

		// Each refresh also recomputes the attack shown for the current character.
		updateModelValue();
	}

	public void updateShopList(bool need_scale = true)
	{
		// Clears the list, scrolls it to the top and turns on tab flag Flag1–Flag3 for type 0–2
		// before filling it.
		Transform sl = transform.Find("ShopPanel/Panel/ShopList");
		clearGameObjects(sl);
		sl.transform.localPosition = Vector3.zero;

		UIToggle toggle = transform.Find("TitleLabel/Grid/Flag" + (type + 1)).GetComponent<UIToggle>();
		toggle.value = true;


		// Tab 0 shows the bag and items and drops any preview; tab 1 hides the bag and shows the
		// character panel; any other type builds the six gold packs.
		if (type == 0) {
			transform.Find("Bag").gameObject.SetActive(true);

			Schemas.ItemConfigItem[] value = ItemConfig.getInstance().getAll();
			for (int i = 0; i < value.Length; ++i) {
				addShopItem(i, value[i]);
			}

			transform.Find("Title1").gameObject.SetActive(true);
			transform.Find("Title2").gameObject.SetActive(false);

			updateShopItemSelected();

			if (GameObject.Find("Model3") != null) {
				DestroyImmediate(GameObject.Find("Model3/Player"));
			}

			transform.Find("CharacterPanel").gameObject.SetActive(false);
			transform.Find("SwitchTitle").gameObject.SetActive(false);

		} else if (type == 1) {
			Schemas.EquipConfigEquip[] value = EquipConfig.getInstance().findByCareer(model_idx + 1);

			for (int i = 0; i < value.Length; ++i) {
				addEquipItem(i, value[i]);
			}

			transform.Find("Title1").gameObject.SetActive(true);
			transform.Find("Title2").gameObject.SetActive(false);

			updateShopItemSelected();

			transform.Find("Bag").gameObject.SetActive(false);

			transform.Find("CharacterPanel").gameObject.SetActive(true);
			transform.Find("SwitchTitle").gameObject.SetActive(true);

		} else {
			transform.Find("Bag").gameObject.SetActive(true);
			
			addGoldItem(0);
			addGoldItem(1);
			addGoldItem(2);
			addGoldItem(3);
			addGoldItem(4);
			addGoldItem(5);
			
			transform.Find("Title1").gameObject.SetActive(false);
			transform.Find("Title2").gameObject.SetActive(true);
			
			updateShopItemSelected();

			if (GameObject.Find("Model3") != null) {
				DestroyImmediate(GameObject.Find("Model3/Player"));
			}

			transform.Find("CharacterPanel").gameObject.SetActive(false);
			transform.Find("SwitchTitle").gameObject.SetActive(false);

		}

		// After filling, the grid is laid out again and the scroll view reset; with need_scale the
		// list grows from zero over 0.3 s, reusing one TweenScale.
		UIGrid grid = sl.GetComponent<UIGrid>();
		grid.repositionNow = true;

		transform.Find("ShopPanel/Panel").GetComponent<UIScrollView>().ResetPosition();

		if (need_scale) {
			TweenScale ts = grid.GetComponent<TweenScale>();
			if (ts == null) {
				ts = grid.gameObject.AddComponent<TweenScale>();
			}

			ts.from = Vector3.zero;
			ts.to = Vector3.one;
			ts.duration = 0.3f;

			ts.ResetToBeginning();
			ts.enabled = true;
		}
	}

	private void initPanel()
	{
		// The direct flags set by the opener override activePanel's defaults; the player's
		// vocation is 1-based, so vocation 1 gives model_idx 0.
		if (directRecharge) {
			type = 2;
		}
		if (directModel) {
			model_idx = Game.player.getVocation() - 1;
		}



		setLabelText("GoldLabel/Value", "" + Bag.gold);

		updateShopList();

		// Fills the bag list like updateBagItem, but without asking the grid to reposition.
		clearGameObjects(transform.Find("Bag/BagList"));
		Item[] values = Bag.getAll();

		for (int i = 0; i < values.Length; ++i) {
			addBagItem(i, values[i]);
		}
	}

	public void quit()
	{
    // Closing is ignored while a message box is open.
    if (MessagePanel.instance != null) {
      return;
    }
		UIContainer.getInstance().activePanel(transform.name, false, false, true, false, false, false);
	}

	public void enter()
	{
		SoundManager.getInstance().play(UIContainer.getInstance().gameObject, "ui_confirm", false, false, true, 1f);

		// Purchases always start with confirmation; buy and buyEquip call themselves with false
		// once the dialog is confirmed.
		bool isCommitPurchase = true;

		if (type == 0) {
			buy(1, isCommitPurchase);
		} else if (type == 1) {
			buyEquip(isCommitPurchase);
		} else {
			buyGold();
		}
	}

	public void selectPage(int type)
	{
		// Switching tab resets the selection to the first cell; only tab 1 loads a preview, and
		// the others drop it and hide the page markers.
		this.type = type;
		index = 0;
		page = 0;
		transform.Find("ShopPanel/Panel").GetComponent<UIScrollView>().ResetPosition();
		if (type == 1) {
			showModel();
		} 
		else {
			if (GameObject.Find("Model3") != null) {
				DestroyImmediate(GameObject.Find("Model3/Player"));
				transform.Find("CharacterPanel/Spin").gameObject.SetActive(false);
			}

			transform.Find("LastPageSprite").gameObject.SetActive(false);
			transform.Find("NextPageSprite").gameObject.SetActive(false);
		}

		updateShopList();
	}

	public void changeModel()
	{
		if (type == 1) {
			// Flips between the two preview characters (0 ↔ 1) and rebuilds the list without the
			// grow animation.
			model_idx++;
			model_idx %= 2;
			
			showModel();
			updateShopList(false);
		}
	}
}
