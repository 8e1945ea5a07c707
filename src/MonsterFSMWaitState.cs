using UnityEngine;

/// <summary>
/// Catches its breath for a second after an attack.
/// </summary>
public class MonsterFSMWaitState : MonsterFSMState {
	public static readonly string STATE_NAME="Wait";
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		cntl.anim.Play("ready");
	}
	
	void Update(){
		if(!current){
			return;
		}
		if(elapsed>=1f){
			change(MonsterFSMStandState.STATE_NAME);
		}
	}
}
