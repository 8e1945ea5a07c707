using UnityEngine;
using System.Collections;

public class SlowDownAction : MonoBehaviour {

	public float end_ticket=0;
	public float speed=1;
	public float duration=0;
	
	public float det_time=0;
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only one slowdown runs at a time; while a "SlowDown" object exists, further calls are
	/// ignored.
	/// </summary>
	public static void prepare(float speed,float duration){
		GameObject actionObj=GameObject.Find("SlowDown");
		if(actionObj==null){
			actionObj=new GameObject("SlowDown");
			SlowDownAction action=actionObj.AddComponent<SlowDownAction>();
			// Uses real time, because Time.time is scaled by the timeScale this action changes.
			action.end_ticket=Time.realtimeSinceStartup+duration;
			action.speed=speed;
			action.duration=duration;
			action.enable();
		}else{
			return;
		}
	}

	/// <summary>
	/// The slowdown lasts three end-of-frame waits, and then until duration seconds of real time have
	/// passed. Afterwards timeScale is set to 1.15, not 1, and the object is destroyed.
	/// </summary>
	IEnumerator action(){
		Time.timeScale=speed;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();			
		yield return new WaitForEndOfFrame();
		while(Time.realtimeSinceStartup<end_ticket){
			yield return null;
		}
		Time.timeScale=1.15f;
		DestroyImmediate(gameObject);
	}
	
	public void enable()
	{
		StartCoroutine(action());
	}
}
