using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A skill atom that hits the living enemies in front of the hero, within range along x and width
/// along z: atk times ratio, doubled by a critical hit (a crit in 100 chance) and in rage mode. A
/// launching hit throws them up. In the arena the enemy is the other hero, elsewhere the monsters.
/// </summary>
public class HitAction : BaseSkillAction {
	public float range=2;
	public float width=1;
	public float ratio=1;
	public bool launch=false;
	
	public override void enable(){
		base.enable();
		PlayerControl cntl=GetComponent<PlayerControl>();
		float dir=cntl.isLeft() ? -1 : 1;
		foreach(BaseControl target in enemies(cntl)){
			Vector3 d=target.transform.position-transform.position;
			if(target.hp<=0 || d.x*dir<-0.5f || Mathf.Abs(d.x)>range || Mathf.Abs(d.z)>width){
				continue;
			}
			int damage=(int)(cntl.atk*ratio);
			if(Random.Range(0,100)<cntl.crit){
				damage*=2;
			}
			if(cntl.isInAngry){
				damage*=2;
			}
			target.hurt(cntl,damage,launch);
		}
	}
	
	static List<BaseControl> enemies(PlayerControl cntl){
		List<BaseControl> found=new List<BaseControl>();
		if(Game.gameMode==GameModeType.Vs){
			GameObject other=cntl.playerType==GamePlayerType.P1 ? Game.player2Object : Game.playerObject;
			if(other!=null){
				found.Add(other.GetComponent<BaseControl>());
			}
			return found;
		}
		foreach(GameObject monster in GameObject.FindGameObjectsWithTag("Monster")){
			MonsterControl control=monster.GetComponent<MonsterControl>();
			if(control!=null && control.enabled){
				found.Add(control);
			}
		}
		return found;
	}
}
