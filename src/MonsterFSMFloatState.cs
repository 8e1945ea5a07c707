using UnityEngine;

/// <summary>
/// Launched: its body flies up 1.5 units over half a second, then it falls.
/// </summary>
public class MonsterFSMFloatState : MonsterFSMState {
	public static readonly string STATE_NAME="Float";
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		cntl.anim.Play("float");
	}
	
	void Update(){
		if(!current){
			return;
		}
		Transform body=cntl.transform.Find("body");
		body.localPosition=new Vector3(0,Mathf.Min(elapsed,0.5f)*3,0);
		if(elapsed>=0.5f){
			change(MonsterFSMFallState.STATE_NAME);
		}
	}
}
