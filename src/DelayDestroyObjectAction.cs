using UnityEngine;

/// <summary>
/// Destroys its object duration seconds after enable().
/// </summary>
public class DelayDestroyObjectAction : MonoBehaviour {
	public float duration=0;
	
	public void enable(){
		Invoke("action",duration);
	}
	
	void action(){
		Destroy(gameObject);
	}
}
