using UnityEngine;

/// <summary>
/// A hero model shown in the menus: it plays clips and holds a weapon, and does nothing else.
/// </summary>
public class PreviewPlayerControl : MonoBehaviour {
	
	public Animation anim{
		get{ return transform.Find("body").GetComponent<Animation>(); }
	}
	
	public void activeWeapon(int equipId){
		BaseControl.activeWeapon(transform,equipId);
	}
}
