using UnityEngine;

/// <summary>
/// Plays its death and is removed a second later.
/// </summary>
public class MonsterFSMDeadState : MonsterFSMState {
	public static readonly string STATE_NAME="Dead";
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		cntl.anim.Play("dead");
		cntl.transform.Find("body").localPosition=Vector3.zero;
	}
	
	void Update(){
		if(!current){
			return;
		}
		if(elapsed>=1f){
			Destroy(cntl.gameObject);
		}
	}
}
