using UnityEngine;

public class DropControl : MonoBehaviour {
	public int gold_added;
	public int hp_added;
	public int mp_added;
}
