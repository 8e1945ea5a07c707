/*
 * Rotates its object by a fixed Euler offset over duration seconds, shaped by an animation curve,
 * after an optional delay. enable arms the effect and Update applies it frame by frame. The
 * component stops, and removes itself if auto_destroyed is set, when the curve reaches its end.
 */
using UnityEngine;

public class RotateByAction : MonoBehaviour 
{
	public float 		offset_eular_x=0;
	public float 		offset_eular_y=0;
	public float 		offset_eular_z=0;
	public float		delay=0;
	public float 		duration=0;
	public AnimationCurve curve=null;	
	
	public bool auto_destroyed=true;
	
	protected bool enabled=false;
	protected float start_time=0;
	protected float time_percent=0;
	protected Vector3 offset=Vector3.zero;
	protected Vector3 last_det=Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!enabled) return;
		
		if(Time.time<start_time){
			return;
		}
		
		time_percent+=Time.deltaTime/duration;
		if(time_percent>1){
			time_percent=1;
		}
		
		// Each frame adds only the change since the previous frame's curve value, so rotations
		// applied by other code meanwhile are kept. Example: an offset of y 90 with curve values
		// 0.5 and then 1 adds 45 and then another 45.
		Vector3 det=offset*curve.Evaluate(time_percent);
		transform.eulerAngles+=det-last_det;
		last_det=det;
		
		if(time_percent==1){
			enabled=false;
			// A y angle within 0.1 of zero, on either side of it, is snapped to exactly 0.
			if(Mathf.Abs(transform.eulerAngles.y)<=0.1f||transform.eulerAngles.y>=359.9f){
				transform.eulerAngles=new Vector3(transform.eulerAngles.x,0,transform.eulerAngles.z);
			}
			if(auto_destroyed){
				Destroy(this);
			}
		}
	}	
	
	public void enable()
	{
		// A zero duration or a missing curve leaves the component idle, which also keeps Update
		// from dividing by zero.
		if(duration==0||curve==null){
			return;
		}
		if(delay>0){
			// Without a delay, start_time keeps its previous value, which is already in the past,
			// so rotation begins on the next Update.
			start_time=Time.time+delay;
		}
		
		offset=new Vector3(offset_eular_x,offset_eular_y,offset_eular_z);
		last_det=Vector3.zero;
		time_percent=0;
		enabled=true;
	}
}
