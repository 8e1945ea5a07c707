/*
 * Drives a timed overlay effect from a single "ScreenOverlay" object. prepare creates that object
 * on first use, starts a looping "heart" sound and lowers the music; later calls only reset the
 * timer. When the time runs out Update destroys the object, and OnDestroy disables the overlay and
 * restores the music volume.
 */
using UnityEngine;

public class ScreenOverlayAction : MonoBehaviour {

	protected float cur_speed;
	public float duration;
	public float speed=1;
	
	protected float end_ticket;
	public  ScreenOverlay overlay=null;
	
	/// <summary>
	/// This field is static so the volume saved before lowering survives until OnDestroy. It is
	/// captured only when the object is newly created, so repeated calls never save an already
	/// lowered value.
	/// </summary>
	protected static float bg_volume=0;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnDestroy(){
		if(overlay!=null){
			overlay.enabled=false;
		}
		MusicManager.getInstance().setVolume(bg_volume);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time>end_ticket){
			DestroyImmediate(gameObject);
			return;
		}
		
	}
	
	public void enable(){
		end_ticket=Time.time+duration;
	}
	
	public static void prepare(float duration,float speed){
		GameObject obj=GameObject.Find ("ScreenOverlay");
		ScreenOverlayAction action=null;
		
		if(obj==null){
			obj=new GameObject("ScreenOverlay");
			action=obj.AddComponent<ScreenOverlayAction>();
			action.cur_speed=speed;
			
			SoundManager.getInstance().play(obj,"heart",true,false,true,1);
	
			bg_volume=MusicManager.getInstance().getVolume();		
			// Example: a music volume of 0.8 drops to 0.68 for as long as the overlay lasts.
			MusicManager.getInstance().setVolume(bg_volume*0.85f);
		}else{
			action=obj.GetComponent<ScreenOverlayAction>();
		}
		
		action.speed=speed;
		action.duration=duration;
		action.enable();
	}
}
