using UnityEngine;

public class RoundPanel : PanelBase {
	
	public static int round=0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the round banner: fades in over 1s, waits 3s, fades out over 1s, then closes.
	/// </summary>
	public override void activePanel(){
		base.activePanel();
		isModel=false;
		isPersisten=false;
		setLabelText("Label","A"+round+"B");
		// The label's TweenAlpha is added on the first opening and reused after that, as fadeOut
		// does.
		TweenAlpha alpha=transform.Find("Label").GetComponent<TweenAlpha>();
		if(alpha==null){
			alpha=transform.Find("Label").gameObject.AddComponent<TweenAlpha>();
		}
		alpha.from=0;
		alpha.to=1;
		alpha.duration=1;
		alpha.ResetToBeginning();
		alpha.enabled=true;
		Invoke("fadeOut",3);
	}
	
	void fadeOut(){
		TweenAlpha alpha=transform.Find("Label").GetComponent<TweenAlpha>();
		alpha.from=1;
		alpha.to=0;
		alpha.duration=1;
		alpha.ResetToBeginning();
		alpha.enabled=true;
		Invoke("close",1);
	}
	
	void close(){
		UIContainer.getInstance().activePanel(transform.name,false);
	}
	
	public override void deactivePanel(){
		base.deactivePanel();
	}
}
