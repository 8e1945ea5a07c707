using UnityEngine;

/// <summary>
/// Knocked back half a unit away from the hero that hit it, then stands again.
/// </summary>
public class MonsterFSMHurtBackState : MonsterFSMState {
	public static readonly string STATE_NAME="HurtBack";
	
	public override void enter(FSM fsm){
		base.enter(fsm);
		cntl.anim.Play("hurt");
	}
	
	void Update(){
		if(!current){
			return;
		}
		if(elapsed<0.2f && cntl.target!=null){
			Vector3 step=new Vector3(cntl.target.transform.position.x<cntl.transform.position.x ? 1 : -1,0,0)*2.5f*Time.deltaTime;
			if(InputPad.canMoveTo(cntl.transform.position+step)){
				cntl.transform.position+=step;
			}
		}
		if(elapsed>=0.4f){
			change(MonsterFSMStandState.STATE_NAME);
		}
	}
}
