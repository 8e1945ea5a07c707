using UnityEngine;

/// <summary>
/// Walks to its hero until it is in range; stands again when the hero is gone.
/// </summary>
public class MonsterFSMWalkState : MonsterFSMState {
	public static readonly string STATE_NAME="Walk";
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		cntl.anim.Play("move");
	}
	
	void Update(){
		if(!current){
			return;
		}
		BaseControl hero=cntl.target;
		if(hero==null || hero.hp<=0){
			change(MonsterFSMStandState.STATE_NAME);
			return;
		}
		if(cntl.inRange(hero)){
			change(MonsterFSMAttackState.STATE_NAME);
			return;
		}
		Vector3 goal=hero.transform.position+new Vector3(hero.transform.position.x<cntl.transform.position.x ? 0.8f : -0.8f,0,0);
		Vector3 step=(goal-cntl.transform.position).normalized*cntl.speed*Time.deltaTime;
		step.y=0;
		cntl.face(hero.transform.position);
		if(InputPad.canMoveTo(cntl.transform.position+step)){
			cntl.transform.position+=step;
		}
	}
}
