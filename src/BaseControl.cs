using UnityEngine;

/// <summary>
/// What heroes and monsters share: their stats, their body (the child "body", whose Animation plays
/// their clips and whose x scale is negative while they face left) and their sounds.
/// </summary>
public class BaseControl : MonoBehaviour {
	public int hp;
	public int maxhp;
	public int mp;
	private int mAngry;
	public int atk;
	public int def;
	public int crit;
	public string id;
	public string player_name;
	
	/// <summary>
	/// Rage, from 0 to 100.
	/// </summary>
	public int angry{
		get{ return mAngry; }
		set{ mAngry=Mathf.Clamp(value,0,100); }
	}
	
	public Animation anim{
		get{ return transform.Find("body").GetComponent<Animation>(); }
	}
	
	public bool isLeft(){
		return transform.Find("body").localScale.x<0;
	}
	
	public void changeOriToLeft(){
		Transform body=transform.Find("body");
		Vector3 scale=body.localScale;
		scale.x=-Mathf.Abs(scale.x);
		body.localScale=scale;
	}
	
	public void changeOriToRight(){
		Transform body=transform.Find("body");
		Vector3 scale=body.localScale;
		scale.x=Mathf.Abs(scale.x);
		body.localScale=scale;
	}
	
	/// <summary>
	/// A sound already playing goes on rather than starting again.
	/// </summary>
	public void playSound(string clip,bool loop){
		AudioSource source=GetComponent<AudioSource>();
		if(source!=null && source.isPlaying && source.clip.name==clip){
			return;
		}
		SoundManager.getInstance().play(gameObject,clip,loop,false,false);
	}
	
	public void stopSound(){
		AudioSource source=GetComponent<AudioSource>();
		if(source!=null){
			source.Stop();
		}
	}
	
	/// <summary>
	/// Puts the weapon model weapon/&lt;equipId&gt; in the body's hand, 0 being the default one.
	/// </summary>
	public static void activeWeapon(Transform owner,int equipId){
		Transform body=owner.Find("body");
		Transform old=body.Find("weapon");
		if(old!=null){
			DestroyImmediate(old.gameObject);
		}
		GameObject weapon=Instantiate(Resources.Load("weapon/"+equipId)) as GameObject;
		weapon.name="weapon";
		weapon.transform.parent=body;
		weapon.transform.localPosition=Vector3.zero;
		weapon.transform.localScale=Vector3.one;
	}
	
	/// <summary>
	/// Being hit by attacker for damage; the hero and the monster each take it their own way.
	/// </summary>
	public virtual void hurt(BaseControl attacker,int damage,bool launch){
	}
}
