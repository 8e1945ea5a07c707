using UnityEngine;

/// <summary>
/// Plays a sound on an AudioSource of the object that makes it, one at a time per object.
/// </summary>
public class SoundManager {
	
	protected static SoundManager instance;
	
	public static SoundManager getInstance(){
		if(instance==null){
			instance=new SoundManager();
		}
		return instance;
	}
	
	/// <summary>
	/// The clip is sound/&lt;clip&gt;; nothing plays while the sound setting is off. The fourth and
	/// fifth flags change nothing.
	/// </summary>
	public void play(GameObject owner,string clip,bool loop,bool p4,bool p5,float volume=1f){
		if(!Config.sound){
			return;
		}
		ResourceHelper.LoadMp3(clip,"sound/"+clip,(name,res)=>{
			AudioSource source=owner.GetComponent<AudioSource>();
			if(source==null){
				source=owner.AddComponent<AudioSource>();
			}
			source.clip=res as AudioClip;
			source.loop=loop;
			source.volume=volume;
			source.Play();
		});
	}
}
