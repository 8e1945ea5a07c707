using UnityEngine;

/// <summary>
/// The base of a skill's atom scripts: it stays on the hero for duration seconds from enable(),
/// and the hero does not walk while one is there.
/// </summary>
public class BaseSkillAction : MonoBehaviour {
	public float duration=0;
	
	public virtual void enable(){
		Invoke("finish",duration);
	}
	
	void finish(){
		Destroy(this);
	}
}
