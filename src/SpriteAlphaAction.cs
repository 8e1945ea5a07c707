/*
 * Fades the SpriteRenderer's alpha linearly toward the target value over duration seconds,
 * starting once enable has been called.
 */
using UnityEngine;

public class SpriteAlphaAction : MonoBehaviour 
{
	public 	float 		to=0;
	public 	float 		duration=0;
	protected float 	det_speed=0;
	
	private SpriteRenderer 	sr=null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Color color=sr.color;
		color.a-=det_speed*Time.deltaTime;
		
		if(color.a<to&&det_speed>0){
			color.a=to;
			det_speed=0;
		}else if(color.a>to&&det_speed<0){
			color.a=to;
			det_speed=0;
		}
		sr.color=color;
	}
	
	public void enable()
	{
		sr=GetComponent<SpriteRenderer>();
		float from=sr.color.a;
		// Example: fading alpha from 1 to 0 over 2 seconds gives 0.5 per second, and a negative
		// rate means a fade in. enable must run before Update, because it is what sets sr.
		det_speed=(from-to)/duration;
	}
}
