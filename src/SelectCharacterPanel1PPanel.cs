/*
 * Runs the one-player character picker. Left and right cycle through the careers from
 * CareerFoundConfigData with wrap-around, Return enters, Escape quits and A switches to the
 * two-player picker. A 15-second countdown, driven by repeating invokes of actionCounter, enters
 * automatically at zero. Choosing a locked career opens a 500-gold purchase dialog and pauses the
 * countdown. Selecting a career sets Game.player's vocation and rebuilds the preview under the
 * scene object named Model. Entering loads MainScene in endless mode and SelectCopyScene
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectCharacterPanel1PPanel : MonoBehaviour {
	/// <summary>
	/// Index of the highlighted grid item; it only changes when an unlocked career is selected.
	/// </summary>
	public int sel = 0;
	public int counter = 15;
	
	protected  float last_key_ticket = 0;
	
	public static SelectCharacterPanel1PPanel instance;
	
	// Use this for initialization
	void Start () {

	}
	
	void Awake()
	{
		instance = this;
	}
	
	protected  void OnDestroy()
	{
		// Tearing down on destroy stops the repeating countdown and removes the preview, so
		// neither outlives this component.
		deinit ();
	}

	
	public void deinit()
	{
		CancelInvoke();
		need_input = false;
		
		if(GameObject.Find("Model")!=null){
			PanelBase.clearGameObjects(GameObject.Find("Model").transform);
		}
		
	}
	
	
	protected bool need_input = true;
	
	// Update is called once per frame
	void Update ()
	{
		if(!need_input){
			return ;	
		}
		// No input is read while a message box or the shop is open over the picker.
		if(UIContainer.getInstance().isPanelActive("MessagePanel")||UIContainer.getInstance().isPanelActive("ShopPanel")){
			return ;
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow)){
			// Wraps around: with four careers, left from 0 goes to 3, and right from 3 goes back
			// to 0.
			int sel = this.sel-1;
			if(sel<0){
				sel = CareerFoundConfigData.getInstance().getCareerConfig().Length-1;	
			}
			selectPlayer(sel);
		}else if(Input.GetKeyUp(KeyCode.RightArrow)){
			int sel = this.sel+1;
			if(sel>CareerFoundConfigData.getInstance().getCareerConfig().Length-1){
				sel = 0;	
			}
			selectPlayer(sel);
		}else if(Input.GetKeyUp(KeyCode.Return)){
			enter();
		}else if(Input.GetKeyUp(KeyCode.Escape)){
			quit();
		}else if(Input.GetKeyUp(KeyCode.A)){
			SelectCharacterPanel.instance.updatePlayerType(GamePlayerType.P2);
		}
	}
	

	protected IEnumerator actionShowPlayer()
	{
		
		// Any previous preview shrinks to zero over half a second before it is destroyed. A
		// further half-second pause follows before the new one is loaded.
		Transform old_player  = GameObject.Find("Model").transform.Find("Player");
		
		if(old_player!=null){
			TweenScale scale = old_player.GetComponent<TweenScale>();
			scale.from = Vector3.one;
			scale.to = Vector3.zero;
			scale.duration = 0.5f;
			scale.enabled = true;
			
			yield return new WaitForSeconds(0.5f);
			DestroyImmediate(old_player.gameObject);
		}
		
		
		yield return new WaitForSeconds(0.5f);
		
		// Loads the model for the current vocation and grows it from zero to unit scale over one
		// second. After a one-second delay it spins a full turn every two seconds in a loop, and
		// the chuansongjinru effect is attached to it.
		ResourceHelper.Instantiate(Game.getPrefabFromCareer(Game.player.getVocation()),Game.getPrefabFromCareer(Game.player.getVocation()),(objname,res)=>{
			GameObject player = Instantiate(res) as GameObject;
			player.name = "Player";
			player.transform.parent = GameObject.Find("Model").transform;
			player.transform.localScale = Vector3.zero;
			player.transform.localPosition = Vector3.zero;
			player.transform.localEulerAngles = Vector3.zero;
			player.transform.Find("body").localEulerAngles = new Vector3(0,0,0);
			PreviewPlayerControl control = player.AddComponent<PreviewPlayerControl>();
			
			TweenScale tween = player.AddComponent<TweenScale>();
			tween.from = Vector3.zero;
			tween.to = Vector3.one;
			tween.duration = 1;
			tween.enabled = true;
			
			TweenRotation tween2 = player.AddComponent<TweenRotation>();
			tween2.delay = 1f;
			tween2.duration = 2f;
			tween2.from = Vector3.zero;
			tween2.to = new Vector3(0,360,0);
			tween2.style = UITweener.Style.Loop;
			tween2.enabled = true;
			
			player.SetActive(true);
			
			Bag.equipFace(Game.player.getVocation(),control);
			
			ResourceHelper.Instantiate("effect/chuansongjinru","effect/chuansongjinru",(name,obj_res)=>{
				GameObject obj = Instantiate(obj_res) as GameObject;
				obj.transform.parent = player.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localPosition = Vector3.zero;
			},true);
			
		},true);
	}
	
	public void buyCareer(int sel,int gold)
	{
		if(Bag.gold<gold){
			return ;	
		}
		
		// Sets the career's bit in the unlock mask; for example, sel 3 ORs in 8. The & 31 keeps
		// the shift within an int's 32 bits.
		Bag.open_careers |= 1<<(sel&31);
		Bag.gold -= gold;
		Config.saveFile();
	}
	
	public void selectPlayer(int sel)
	{
		Schemas.InitConfigCareer[] player_list = CareerFoundConfigData.getInstance().getCareerConfig();
		// A visible Lock child marks a locked item. sel stays unchanged in that case, so pressing
		// right again from the same spot reaches the same locked item.
		if(transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",sel)).Find("Lock").gameObject.activeSelf){
			// Grid items past the end of the career config have no career behind them and only get
			// a message with no cancel button.
			if(sel>=player_list.Length){
				MessagePanel.title = "该角色尚未开放，敬请期待！";
				MessagePanel.reset();
				MessagePanel.ori_pos = new Vector3(100,0,0);
				MessagePanel.hideCancelButton = true;
				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
			}else{
				
				int need_gold = 500;
				MessagePanel.reset();
				MessagePanel.ori_pos = new Vector3(100,0,0);
				MessagePanel.title = "购买角色【"+player_list[sel].icon_name+"】,花费"+need_gold+"金币";
				// On confirm with enough gold, the purchase is made and the item is unlocked on
				// screen. selectPlayer is then called again and now takes the unlocked path.
				MessagePanel.delegateConfirmButtonClick = ()=>{
					if(Bag.gold >= need_gold) {
					
						buyCareer(sel, need_gold);
						Transform trans = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",sel));
						trans.Find("Lock").gameObject.SetActive(false);
						trans.Find("Icon").GetComponent<UISprite>().color = Color.white;
						selectPlayer(sel);
						
						InvokeRepeating("actionCounter",1,1);
						
					}else{
						
						MessagePanel.title = "金币不足，是否从商城获得？";
						MessagePanel.reset();
						MessagePanel.ori_pos = new Vector3(100,0,0);
						MessagePanel.delegateConfirmButtonClick = ()=>{
							ShopPanel.directRecharge = true;
							// While the shop is open, the preview is hidden by scaling it to zero.
							// onClose restores it, retries the purchase if gold now suffices, and
							// restarts the countdown either way.
							ShopPanel.onClose = ()=>{
								GameObject.Find("Model/Player").transform.localScale = Vector3.one;
								if(Bag.gold >= need_gold) {
									buyCareer(sel, need_gold);
									Transform trans = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",sel));
									trans.Find("Lock").gameObject.SetActive(false);
									trans.Find("Icon").GetComponent<UISprite>().color = Color.white;
									selectPlayer(sel);
								}
								InvokeRepeating("actionCounter",1,1);
								
							};
							GameObject.Find("Model/Player").transform.localScale = Vector3.zero;
							UIContainer.getInstance ().activePanel ("ShopPanel", true, false, true, false, false, false);
						};
						
						MessagePanel.delegateCancelButtonClick = ()=>{
							InvokeRepeating("actionCounter",1,1);	
						};
						UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
						
					}
				};
				MessagePanel.delegateCancelButtonClick = ()=>{
					InvokeRepeating("actionCounter",1,1);	
				};
				UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false);
				
				// The countdown pauses once the dialog opens. A cancel, a purchase or closing the
				// shop restarts it.
				CancelInvoke("actionCounter");
			}
			return ;	
		}
		
		Transform old_item  = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",this.sel));
		old_item.Find("PlayerFlag").gameObject.SetActive(false);
		
		this.sel = sel;
		
		// The career's config id, not the grid index, is stored as the player's vocation.
		Game.player.setVocation(player_list[sel].id);
		
		Transform new_item = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",this.sel));
			new_item.Find("PlayerFlag").gameObject.SetActive(true);
		
		PanelBase.setSpriteName(transform,"Panel/Name/Title",player_list[sel].icon_name+"_1");
		
		SoundManager.getInstance().play(UIContainer.getInstance().gameObject,"ui_select_character",false,false,false,1);
		
		// StopCoroutine with a name only stops coroutines that were started with that name, so
		// actionShowPlayer is started with the string overload. This keeps rapid selections from
		// running two preview builds at once.
		StopCoroutine("actionShowPlayer");
		PanelBase.clearGameObjects(GameObject.Find("Model").transform);
		StartCoroutine("actionShowPlayer");
	}
	
	
	protected void actionCounter()
	{
		counter--;
		
		PanelBase.setLabelText(transform, "NoLabel",string.Format("{0:00}",counter));
		
		if(counter<=0){
			// At zero, all invokes are cancelled so the countdown cannot go negative or start
			// entry twice.
			CancelInvoke();
			
			StartCoroutine(actionEnter());
		}
	}
	
	
	protected  IEnumerator actionEnter()
	{
		// Input and the countdown stop here so neither can start a second entry.
		need_input = false;
		CancelInvoke("actionCounter");
		
		Transform player  = GameObject.Find("Model").transform.Find("Player");
		
		if(player!=null){
			// Stops the spin and sets the model to a fixed 180-degree heading. It then grows to
			// 1.6 times its size over one second and plays its move animation.
			TweenRotation tween = player.GetComponent<TweenRotation>();
			tween.enabled = false;
			player.transform.localEulerAngles = new Vector3(0,180,0);
			
			TweenScale tween_scale = player.gameObject.AddComponent<TweenScale>();
			tween_scale.from = Vector3.one;
			tween_scale.to = Vector3.one*1.6f;
			tween_scale.duration = 1;
			tween_scale.style = UITweener.Style.Once;
			tween_scale.enabled = true;
			
			PreviewPlayerControl cntl = player.GetComponent<PreviewPlayerControl>();
			cntl.anim.Play("move");
		}
		
		SoundManager.getInstance().play(UIContainer.getInstance().gameObject,"ui_heti",false,false,false,1);
		
		ResourceHelper.Instantiate("effect/chuansongjinru","effect/chuansongjinru",(name,obj_res)=>{
			// The effect loads later. A player that was never found, or was destroyed in the
			// meantime, compares equal to null and gets no effect.
			if(player==null){
				return ;	
			}
			GameObject obj = Instantiate(obj_res) as GameObject;
			obj.transform.parent = player.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localPosition = Vector3.zero;
		},true);
		
		yield return new WaitForSeconds(1);
		if(Game.gameMode == GameModeType.Endless){
			// Setting LoadingPanel.type before the scene load makes the loading screen in
			// MainScene take its endless branch.
			LoadingPanel.type = LoadingEventType.EnterEndless;			
			
			Application.LoadLevel("MainScene");
		}else{
			Application.LoadLevel("SelectCopyScene");
		}
	}

	protected void initItems()
	{
		Schemas.InitConfigCareer[] player_list = CareerFoundConfigData.getInstance().getCareerConfig();
		for(int i=0;i<player_list.Length;i++){
			Transform item  = transform.Find(string.Format("SelectFrame/Grid/CharacterListItem{0:00}",i));
			// Career 0 is always unlocked. Any other career is unlocked when bit i of
			// Bag.open_careers is set; for example, a mask of 6 opens careers 1 and 2. Locked
			// items keep their Lock child and a gray icon.
			if(i==0 || ( 
			(Bag.open_careers & (1<<i)) !=0)
			){
				item.Find("Lock").gameObject.SetActive(false);	
				item.Find("Icon").GetComponent<UISprite>().color = Color.white;
			}else{
				item.Find("Icon").GetComponent<UISprite>().color = Color.gray;
			}
		}
	}
	
	public void init()
	{
		counter = 15;
		need_input = true;
		// Lock states must be painted before selectPlayer(0), which reads them. Career 0 is always
		// unlocked, so the first selection never opens the purchase dialog.
		initItems();
		selectPlayer(0);
		InvokeRepeating("actionCounter",1,1);
	}
	
	public void enter(){
		StartCoroutine(actionEnter());
	}
	
	public void quit(){
		if(MessagePanel.instance!=null){
			return ;	
		}
		deinit();
		UIContainer.getInstance().activePanel("EnterPanel",true,false,true,false,false,false);
		UIContainer.getInstance().activePanel("SelectCharacterPanel",false,false,true,false,false,false);
	}
}
