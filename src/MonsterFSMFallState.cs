using UnityEngine;

/// <summary>
/// Falls back to the ground, lies there a moment and stands up.
/// </summary>
public class MonsterFSMFallState : MonsterFSMState {
	public static readonly string STATE_NAME="Fall";
	
	void Update(){
		if(!current){
			return;
		}
		Transform body=cntl.transform.Find("body");
		body.localPosition=new Vector3(0,Mathf.Max(0,body.localPosition.y-6*Time.deltaTime),0);
		if(elapsed>=0.8f){
			change(MonsterFSMStandState.STATE_NAME);
		}
	}
}
