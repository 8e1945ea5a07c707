/*
 * Shows the one-player or two-player character picker according to Game.playerType. Each time the
 * panel opens, it attaches the matching picker component and initialises it.
 */
using UnityEngine;

public class SelectCharacterPanel : PanelBase {

	
	public static SelectCharacterPanel instance;
	// Use this for initialization
	void Start () {

	}

	void Awake()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		isModel = true;
		isPersisten = false;
		
		if(Game.playerType==GamePlayerType.P1){
			transform.Find("1P").gameObject.SetActive(true);
			transform.Find("1P").gameObject.AddComponent<SelectCharacterPanel1PPanel>().init();
		}else{
			transform.Find("2P").gameObject.SetActive(true);
			transform.Find("2P").gameObject.AddComponent<SelectCharacterPanel2PPanel>().init();
		}
	}

	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
	
	public void updatePlayerType(GamePlayerType type)
	{
		// Only a switch to P2 swaps the pickers. The 1P picker is torn down first so its countdown
		// and preview stop, then the 2P picker is attached and started.
		if(Game.playerType == type){
			return ;
		}
		
		Game.playerType = type;
		
		if(type == GamePlayerType.P2){
			transform.Find("1P").GetComponent<SelectCharacterPanel1PPanel>().deinit();
			transform.Find("1P").gameObject.SetActive(false);
			transform.Find("2P").gameObject.SetActive(true);
			transform.Find("2P").gameObject.AddComponent<SelectCharacterPanel2PPanel>().init();
		}
		
	}
}
