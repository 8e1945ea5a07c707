using UnityEngine;

/// <summary>
/// Plays the background music on one AudioSource of an object of its own in the scene.
/// </summary>
public class MusicManager : MonoBehaviour {
	
	protected static MusicManager instance;
	
	protected AudioSource source;
	
	/// <summary>
	/// Makes the player for the current scene, if it has none.
	/// </summary>
	public static void prepare(){
		if(instance==null){
			GameObject go=new GameObject("MusicManager");
			instance=go.AddComponent<MusicManager>();
			instance.source=go.AddComponent<AudioSource>();
		}
	}
	
	public static MusicManager getInstance(){
		prepare();
		return instance;
	}
	
	/// <summary>
	/// The clip is music/&lt;clip&gt;; it stays silent while the music setting is off.
	/// </summary>
	public void play(string clip,bool loop,float volume){
		ResourceHelper.LoadMp3(clip,"music/"+clip,(name,res)=>{
			source.clip=res as AudioClip;
			source.loop=loop;
			source.volume=volume;
			source.mute=!Config.music;
			source.Play();
		});
	}
	
	public float getVolume(){
		return source.volume;
	}
	
	public void setVolume(float volume){
		source.volume=volume;
	}
	
	public void mute(bool mute){
		source.mute=mute;
	}
}
