/*
 * Bounces its object's local y between +max_height and -max_height at speed units per second.
 * After count bounces it sets y back to 0 and removes itself.
 */
using UnityEngine;

public class ShakeCameraAction : MonoBehaviour {

	public float	max_height=0;
	public int		count=0;
	
	protected int		current_count=0;
	public float 		speed=0;
	protected float		current_speed=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 position=transform.localPosition;
		position.y+=current_speed*Time.deltaTime;
		if(current_speed>0&&position.y>=max_height){
			position.y=max_height;
			current_speed=-speed;
			current_count++;
		}else if(current_speed<0&&position.y<=-max_height){
			position.y=-max_height;
			current_speed=speed;
			current_count++;
		}
		
		// Each turn at either limit counts once. Example: a count of 4 gives up, down, up, down
		// before stopping, while a count of 0 stops on the first Update.
		if(current_count>=count){
			position.y=0;
			transform.localPosition=position;
			DestroyImmediate(this);
		}else{
			transform.localPosition=position;
		}
	}
	
	public void enable(){
		current_speed=speed;
	}
}
