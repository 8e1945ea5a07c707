using UnityEngine;

public class ComboPanel : PanelBase {
	public static ComboPanel instance;
	public float combo_duration_time;
	public int max_combo;
}
