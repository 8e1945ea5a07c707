/*
 * Shows the end-of-stage result. A win spawns a victory effect that scales in, and a loss fades in
 * the Failure node. Five seconds later, finish calls the static delegateFinish callback and hides
 * this panel.
 */
using UnityEngine;

public class CopyResultPanel : PanelBase {
	public static OnButtonClick delegateFinish;
	
	public static bool win = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
		
		TweenAlpha tween = null;
		
		if(win){
			transform.Find("Failure").gameObject.SetActive(false);
			
			// On a win, Failure is hidden. The callback that receives the loaded effect prefab
			// parents it here and grows it from unit scale to the prefab's own scale over half a
			// second.
			ResourceHelper.Instantiate("effect/win_effect","effect/win_effect",(name,res)=>{
				GameObject effect = Instantiate(res) as GameObject;
				effect.transform.name = "win";
				effect.transform.parent = transform;
				effect.transform.localPosition = Vector3.zero;
				effect.transform.localEulerAngles = Vector3.zero;
				effect.transform.localScale = (res as GameObject).transform.localScale;
				
				
				TweenScale tween_scale = effect.AddComponent<TweenScale>();
				tween_scale.from = Vector3.one;
				tween_scale.to = effect.transform.localScale;
				tween_scale.duration = 0.5f;
				tween_scale.enabled = true;
				
			},true);
			
		}else{
			transform.Find("Failure").gameObject.SetActive(true);
			
			tween = transform.Find("Failure").gameObject.AddComponent<TweenAlpha>();
			tween.from = 0;
			tween.to = 1;
			tween.duration = 1;
			tween.ResetToBeginning();
			tween.enabled = true;
		}
		
		Invoke("finish",5);
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
		// delegateFinish is static, so clearing it here stops a callback set for one showing from
		// firing on a later one.
		delegateFinish = null;
	}
	
	void finish()
	{
		if(delegateFinish!=null){
			delegateFinish();	
		}
		UIContainer.getInstance().activePanel(transform.name,false,false,true,false,false,false);
	}
}
