/*
 * Shows the sprite at CameraObject/Sy/sy for duration seconds and flips it horizontally every 0.05
 * seconds by negating its x scale. Once the end time passes, Update hides the sprite again.
 */
using UnityEngine;

public class ScreenOverlaySyAction : MonoBehaviour {

	public float end_ticket=0;
	public float duration=0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// After the end time, the sprite is hidden again on every later frame; the component
		// itself is not removed.
		if(Time.time>=end_ticket){
			GameObject sy=GameObject.Find("CameraObject/Sy/sy");
			SpriteRenderer sprite=sy.GetComponent<SpriteRenderer>();
			sprite.renderer.enabled=false;
		}
	}
	
	void action(){
		GameObject sy=GameObject.Find("CameraObject/Sy/sy");
		
		sy.transform.localScale=new Vector3(-sy.transform.localScale.x,sy.transform.localScale.y,sy.transform.localScale.z);
	}
	
	public void enable(){
		end_ticket=Time.time+duration;
		GameObject sy=GameObject.Find("CameraObject/Sy/sy");
		SpriteRenderer sprite=sy.GetComponent<SpriteRenderer>();
		sprite.renderer.enabled=true;
		InvokeRepeating("action",0.05f,0.05f);
	}
}
