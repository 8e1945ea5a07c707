using UnityEngine;

/// <summary>
/// A hero in a stage or the arena. Its stats come from Game.player or Game.player2 by playerType;
/// its InputPad moves it and starts its skills.
/// </summary>
public class PlayerControl : BaseControl {
	public GamePlayerType playerType=GamePlayerType.P1;
	public int maxmp;
	/// <summary>
	/// Rage and mana gained each second of a fight.
	/// </summary>
	public int angry_added=5;
	public int mp_added=0;
	public float speed=3;
	public float speed_added=0;
	public bool control=true;
	public bool isInAngry=false;
	/// <summary>
	/// The attack the equipped gear adds, part of atk.
	/// </summary>
	public int equip_atk=0;
	
	void Awake(){
		gameObject.AddComponent<InputPad>().start(this);
	}
	
	void Start(){
		PlayerDetailData data=playerType==GamePlayerType.P1 ? Game.player : Game.player2;
		Schemas.InitConfigCareer career=CareerFoundConfigData.getInstance().getCareerConfigByID(data.getVocation());
		maxhp=career.hp;
		maxmp=career.mpMax;
		hp=data.getHp();
		mp=data.getMp();
		atk=data.getAtk()+equip_atk;
		def=data.getDef();
		crit=data.getCrit();
		angry=data.getAngry();
		updateHud();
	}
	
	void updateHud(){
		if(HpPanel.instance!=null && Game.playerObject!=null){
			HpPanel.instance.updateOwnerHp();
		}
	}
	
	public void addHp(int value){
		hp=Mathf.Min(hp+value,maxhp);
		updateHud();
	}
	
	public void addMp(int value){
		mp=Mathf.Min(mp+value,maxmp);
		updateHud();
	}
	
	public void changeMp(int delta){
		mp=Mathf.Clamp(mp+delta,0,maxmp);
		updateHud();
	}
	
	/// <summary>
	/// Back on its feet with full hp and mp.
	/// </summary>
	public void revivie(){
		hp=maxhp;
		mp=maxmp;
		control=true;
		anim.Play("ready");
		updateHud();
	}
	
	public void activeWeapon(int equipId){
		activeWeapon(transform,equipId);
	}
	
	/// <summary>
	/// Loses the damage less its defence, at least 1, and plays "hurt"; at 0 hp it falls and takes
	/// no more control.
	/// </summary>
	public override void hurt(BaseControl attacker,int damage,bool launch){
		if(hp<=0){
			return;
		}
		hp=Mathf.Max(0,hp-Mathf.Max(1,damage-def));
		if(hp>0){
			anim.Play("hurt");
		}else{
			control=false;
			anim.Play("dead");
		}
		updateHud();
	}
}
