using UnityEngine;

/// <summary>
/// Base of every panel that UIContainer opens and closes by name. The helpers fill the widgets found
/// at a path under the panel, or under any root in their static form.
/// </summary>
public class PanelBase : MonoBehaviour {
	/// <summary>
	/// A modal panel keeps the hero from moving while it is open.
	/// </summary>
	public bool isModel=false;
	/// <summary>
	/// A persistent panel is hidden on close and keeps its state; any other one is destroyed.
	/// </summary>
	public bool isPersisten=false;
	
	public virtual void activePanel(){
	}
	
	public virtual void deactivePanel(){
	}
	
	protected void onUpdate(){
	}
	
	public void setLabelText(string path,string text){
		setLabelText(transform,path,text);
	}
	
	public static void setLabelText(Transform root,string path,string text){
		root.Find(path).GetComponent<UILabel>().text=text;
	}
	
	public void setSpriteName(string path,string spriteName){
		setSpriteName(transform,path,spriteName);
	}
	
	public static void setSpriteName(Transform root,string path,string spriteName){
		root.Find(path).GetComponent<UISprite>().spriteName=spriteName;
	}
	
	public void setSliderProgress(string path,float value){
		setSliderProgress(transform,path,value);
	}
	
	public static void setSliderProgress(Transform root,string path,float value){
		root.Find(path).GetComponent<UIProgressBar>().value=value;
	}
	
	public void setTexture(string path,string resourcePath){
		transform.Find(path).GetComponent<UITexture>().mainTexture=Resources.Load(resourcePath) as Texture;
	}
	
	/// <summary>
	/// Removes every child at once, so a lookup in the same frame no longer finds them.
	/// </summary>
	public static void clearGameObjects(Transform parent){
		foreach(Transform child in parent){
			DestroyImmediate(child.gameObject);
		}
	}
	
	/// <summary>
	/// Instantiates the prefab under parent with the given name, at the parent's origin.
	/// </summary>
	public GameObject addGameObjectToParent(Transform parent,string prefabPath,string childName){
		GameObject go=Instantiate(Resources.Load(prefabPath)) as GameObject;
		go.name=childName;
		go.transform.parent=parent;
		go.transform.localPosition=Vector3.zero;
		go.transform.localScale=Vector3.one;
		return go;
	}
}
