/*
 * Holds settings for an animation speed effect, all set from outside: the AnimationState to act
 * on, a curve, and speed and timing values.
 */
using UnityEngine;

public class SpeedAction : MonoBehaviour 
{
	public AnimationState 	animState=null;
	public AnimationCurve 	curve=null;
	public float		 	time_det=0;
	public float	    	cur_percent=0;
	public float 			speed=1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update()
	{
		
	}
	
	void OnDestroy()
	{
	}

	public void enable()
	{
		
	}
}
