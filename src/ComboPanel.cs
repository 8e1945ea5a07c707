using UnityEngine;

/// <summary>
/// Counts the heroes' hits that follow each other within interval seconds and shows the count from
/// the second hit on. It keeps the longest combo (max_combo) and the time spent in combos
/// (combo_duration_time) for the score of the run that opened it.
/// </summary>
public class ComboPanel : PanelBase {
	public static ComboPanel instance;
	public float interval=2;
	public int combo=0;
	public int max_combo=0;
	public float combo_duration_time=0;
	
	protected float last_hit=-100;
	
	void Awake(){
		instance=this;
	}
	
	public override void activePanel(){
		base.activePanel();
		isPersisten=true;
		// The combo rate is measured against the monsters' time of this same run.
		Zone.total_monster_exist_time=0;
	}
	
	public void hit(){
		if(Time.time-last_hit>interval){
			combo=0;
		}else{
			combo_duration_time+=Time.time-last_hit;
		}
		combo++;
		last_hit=Time.time;
		max_combo=Mathf.Max(max_combo,combo);
		if(combo>=2){
			setLabelText("Label",combo+"连击");
			transform.Find("Label").gameObject.SetActive(true);
		}
	}
	
	void Update(){
		if(combo>0 && Time.time-last_hit>interval){
			combo=0;
			transform.Find("Label").gameObject.SetActive(false);
		}
	}
}
