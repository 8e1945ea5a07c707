using UnityEngine;

/// <summary>
/// Moves its object by the offset, evenly over duration seconds from enable().
/// </summary>
public class MoveAction : MonoBehaviour {
	public float offset_x=0;
	public float offset_y=0;
	public float offset_z=0;
	public float duration=0;
	
	protected bool moving=false;
	protected float elapsed=0;
	
	void Update(){
		if(!moving){
			return;
		}
		float step=Mathf.Min(Time.deltaTime,duration-elapsed);
		elapsed+=step;
		transform.localPosition+=new Vector3(offset_x,offset_y,offset_z)*(duration>0 ? step/duration : 1);
		if(elapsed>=duration){
			moving=false;
		}
	}
	
	public void enable(){
		elapsed=0;
		moving=true;
	}
}
