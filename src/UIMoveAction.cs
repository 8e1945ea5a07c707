/*
 * Moves its object's world position by a fixed offset, either all at once or spread evenly over
 * duration seconds, after an optional delay. Once the whole offset has been applied it can send a
 * message to eventReceiver. It then removes itself if auto_destroyed is set.
 */
using UnityEngine;

public class UIMoveAction : MonoBehaviour 
{
	public float 		offset_x=0;
	public float 		offset_y=0;
	public float 		offset_z=0;
	public float		delay=0;
	public float 		duration=0;
	
	public GameObject eventReceiver = null;
	public string callWhenFinished = string.Empty;
	
	public bool auto_destroyed=true;
	
	protected bool enabled=false;
	protected float start_time=0;
	protected Vector3 offset=Vector3.zero;
	
	protected float x_det=0;
	protected float y_det=0;
	protected float z_det=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!enabled) return;
		
		if(Time.time>start_time){
			// With no duration, the whole offset is added in one frame. enable leaves offset at
			// zero in that case, so the finish step below runs in the same frame.
			if(duration==0){
				transform.position+=new Vector3(offset_x,offset_y,offset_z);
			}else{
				float delta_time=Time.deltaTime;
				float x=x_det*delta_time;
				float y=y_det*delta_time;
				float z=z_det*delta_time;
				
				// Clamping each step to the remaining offset prevents overshoot on the last frame,
				// so the remainder reaches exactly zero. Example: an x offset of 10 over 2 seconds
				// moves 5 per second; with 1 left and a 0.25 s frame, the step of 1.25 is cut to
				// 1.
				if(Mathf.Abs(x)>Mathf.Abs(offset.x))	x=offset.x;
				
				if(Mathf.Abs(y)>Mathf.Abs(offset.y)) y=offset.y;
				
				if(Mathf.Abs(z)>Mathf.Abs(offset.z)) z=offset.z;
				
				offset.x-=x;
				offset.y-=y;
				offset.z-=z;
				
				Vector3	position=transform.position+new Vector3(x,y,z);
	
				transform.position=position;
			}
			if(offset==Vector3.zero){
				enabled=false;
				if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
					eventReceiver.SendMessage(callWhenFinished);
				if(auto_destroyed){
					Destroy(this);
				}
			}
		}
	}
	
	
	public void enable()
	{
		if(delay>0){
			start_time=Time.time+delay;
		}
		
		if(duration>0)
		{
			offset=new Vector3(offset_x,offset_y,offset_z);
			
			x_det=offset.x/duration;
			y_det=offset.y/duration;
			z_det=offset.z/duration;
		}
		
		
		enabled=true;
	}
}
