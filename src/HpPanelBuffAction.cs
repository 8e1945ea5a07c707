using UnityEngine;

/// <summary>
/// Counts a buff down once per second and shows the seconds left. The fraction of buff.duration is
/// dropped, e.g. 5.9 shows 4 after the first tick.
/// </summary>
public class HpPanelBuffAction : MonoBehaviour {
	public int idx;
	public AttrBuff buff;
	public int elapse;
	// Use this for initialization
	void Start () {
		elapse = (int)buff.duration;
		InvokeRepeating ("action", 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void action () {
		elapse --;
		// After reaching zero the label stays at 0 while ticks continue.
		if (elapse >= 0) {
			PanelBase.setLabelText (transform, "Label", elapse.ToString() + "秒");
		}
	}
}
