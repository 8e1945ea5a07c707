/*
 * Keeps a banner with a name and a bar above its owner. On the first frame the owner has a
 * collider, it takes the collider's height, or 1.8 if that is zero, and the owner's player_name.
 * Every frame it maps the point that height above the owner through the main camera's viewport
 * into the UI camera's world space.
 */
using UnityEngine;

public class TitleBannerPanel : MonoBehaviour {

	public Transform owner;
	
	// Use this for initialization
	void Start () {
	}
	
	protected bool inited = false;
	
	protected string title = string.Empty;
	
	protected float size_y = 2;
	
	// Update is called once per frame
	void Update ()
	{
		if(owner==null){
			return ;
		}
		Collider coll = owner.collider;
		Vector3 v3= owner.position;
		
		if(coll==null){
			return ;
		}
		if(!inited){
			inited = true;
			if(coll!=null){
				size_y = coll.bounds.size.y;
			}
			if(size_y == 0 ){
				size_y = 1.8f;
			}
			BaseControl ctl = owner.GetComponent<BaseControl>();
			if(ctl!=null){
				title = ctl.player_name;
				updateTitle();
			}
		}
		
		Vector3 pos = new Vector3(v3.x,v3.y+size_y,v3.z);
		
		GameObject camera_node = UIContainer.getInstance().transform.Find("Camera").gameObject;
		
		Vector3 v3_screen = Camera.main.WorldToViewportPoint(pos);
		v3_screen = camera_node.GetComponent<Camera>().ViewportToWorldPoint(v3_screen);
		
		v3_screen.z = 0;
		transform.position = v3_screen;
	}
	
	public void updateData(int min,int max)
	{
		// Fills the slider with min divided by max; for example, 30 and 120 give 0.25.
		float progress = (float)min/max;
		PanelBase.setSliderProgress(transform,"Slider",progress);
	}
	
	public void updateTitle()
	{
		PanelBase.setLabelText(transform,"Label",title);
		BaseControl ctl = owner.GetComponent<BaseControl>();
		// Only an owner whose type is exactly PlayerControl gets a colour: red for P1, blue
		// otherwise.
		if(ctl.GetType()==typeof(PlayerControl)){
			PlayerControl pc = ctl as PlayerControl;
			if(pc.playerType == GamePlayerType.P1){
				transform.Find("Label").GetComponent<UILabel>().color = new Color(0.9f,0.1f,0.1f);
			}else{
				transform.Find("Label").GetComponent<UILabel>().color = new Color(0.1f,0.1f,0.9f);
			}
		}
	}
}
