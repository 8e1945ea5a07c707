using UnityEngine;

/// <summary>
/// A skill atom that plays the hero's attack clip.
/// </summary>
public class PlayAnimAction : BaseSkillAction {
	public string clip;
	
	public override void enable(){
		base.enable();
		GetComponent<BaseControl>().anim.Play(clip);
	}
}
