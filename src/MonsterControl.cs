using UnityEngine;

/// <summary>
/// A monster of a wave, on the Monster/monster cover prefab. Zone fills it in; its entrance ends
/// with init(), which gives it its config's hp and attack, its banner, and its AI (after the
/// showcase the first time its type appears). Hits take hp; at 0 it dies.
/// </summary>
public class MonsterControl : BaseControl {
	public static int monster_id_count=0;
	public Schemas.MonsterConfigMonster attr;
	public int batchIdx;
	public int monsterid;
	public ZoneMonsterBornInfo raw;
	public bool hasAi;
	public MonsterFSM fsm;
	public float speed=1.5f;
	public float attack_range=1.2f;
	/// <summary>
	/// The hero it goes for.
	/// </summary>
	public BaseControl target;
	
	protected float born_time;
	protected TitleBannerPanel banner;
	protected bool showing=false;
	
	void Awake(){
		born_time=Time.time;
	}
	
	public void init(){
		if(maxhp>0){
			return;
		}
		hp=maxhp=attr.hp;
		atk=attr.atk;
		// The entrance is over: the body stands at its resting place, wherever a stopped rise left it.
		transform.Find("body").localPosition=Vector3.zero;
		GameObject banner_obj=Instantiate(Resources.Load("prefab/TitleBanner")) as GameObject;
		banner_obj.name="Banner"+monsterid;
		banner_obj.transform.parent=UIContainer.getInstance().transform;
		banner=banner_obj.GetComponent<TitleBannerPanel>();
		banner.owner=transform;
		banner.updateData(hp,maxhp);
		showing=true;
	}
	
	/// <summary>
	/// A showcase already open is waited for, so one type is shown at a time.
	/// </summary>
	void Update(){
		if(!showing || UIContainer.getInstance().isPanelActive("DemonstratePanel")){
			return;
		}
		showing=false;
		DemonstratePanel.activeThisPanel(id,()=>{
			if(hasAi && this!=null){
				fsm=new MonsterFSM(this);
				fsm.change(MonsterFSMStandState.STATE_NAME);
			}
		});
	}
	
	/// <summary>
	/// Takes the damage less its defence, at least 1: a launching hit throws it up, any other
	/// knocks it back; at 0 hp it dies.
	/// </summary>
	public override void hurt(BaseControl attacker,int damage,bool launch){
		if(hp<=0){
			return;
		}
		hp=Mathf.Max(0,hp-Mathf.Max(1,damage-def));
		target=attacker;
		banner.updateData(hp,maxhp);
		if(HpPanel.instance!=null){
			HpPanel.instance.updateTargetHp(this);
		}
		if(ComboPanel.instance!=null){
			ComboPanel.instance.hit();
		}
		if(hp<=0){
			die();
		}else if(fsm!=null){
			fsm.change(launch ? MonsterFSMFloatState.STATE_NAME : MonsterFSMHurtBackState.STATE_NAME);
		}else{
			anim.Play("hurt");
		}
	}
	
	void die(){
		Zone.total_monster_exist_time+=Time.time-born_time;
		Destroy(banner.gameObject);
		if(fsm==null){
			fsm=new MonsterFSM(this);
		}
		fsm.change(MonsterFSMDeadState.STATE_NAME);
		Zone.instance.onMonsterDead(this);
	}
	
	/// <summary>
	/// The hero is within reach: ahead along x by attack_range and half a unit along z.
	/// </summary>
	public bool inRange(BaseControl hero){
		Vector3 d=hero.transform.position-transform.position;
		return Mathf.Abs(d.x)<=attack_range && Mathf.Abs(d.z)<=0.5f;
	}
	
	public void face(Vector3 pos){
		if(pos.x<transform.position.x){
			changeOriToLeft();
		}else{
			changeOriToRight();
		}
	}
}
