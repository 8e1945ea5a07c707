using UnityEngine;

/// <summary>
/// Stands for half a second, then goes for a living hero: attacks it in range, else walks to it.
/// </summary>
public class MonsterFSMStandState : MonsterFSMState {
	public static readonly string STATE_NAME="Stand";
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		cntl.anim.Play("ready");
	}
	
	void Update(){
		if(!current){
			return;
		}
		if(elapsed<0.5f){
			return;
		}
		cntl.target=Game.findTarget(cntl.transform.position);
		if(cntl.target!=null){
			change(cntl.inRange(cntl.target) ? MonsterFSMAttackState.STATE_NAME : MonsterFSMWalkState.STATE_NAME);
		}
	}
}
