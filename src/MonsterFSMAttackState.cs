using UnityEngine;

/// <summary>
/// Swings at its hero: the hit lands after 0.3 s if the hero is still in range, then it waits.
/// </summary>
public class MonsterFSMAttackState : MonsterFSMState {
	public static readonly string STATE_NAME="Attack";
	
	protected bool struck;
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		struck=false;
		cntl.face(cntl.target.transform.position);
		cntl.anim.Play("attack");
	}
	
	void Update(){
		if(!current){
			return;
		}
		if(!struck && elapsed>=0.3f){
			struck=true;
			if(cntl.target!=null && cntl.target.hp>0 && cntl.inRange(cntl.target)){
				cntl.target.hurt(cntl,cntl.atk,false);
			}
		}
		if(elapsed>=0.8f){
			change(MonsterFSMWaitState.STATE_NAME);
		}
	}
}
