using UnityEngine;

/// <summary>
/// Rage mode: the hero's hits do double damage for duration seconds while the rage runs down to 0.
/// </summary>
public class AngryBuff : MonoBehaviour {
	public PlayerControl cntl;
	public float duration=10;
	
	protected float elapsed=0;
	
	void Update(){
		elapsed+=Time.deltaTime;
		cntl.angry=(int)(100*(1-elapsed/duration));
		if(elapsed>=duration){
			cntl.angry=0;
			cntl.isInAngry=false;
			Destroy(this);
		}
		if(HpPanel.instance!=null){
			HpPanel.instance.updateOwnerHp();
		}
	}
}
