using UnityEngine;

public class AttrBuff : MonoBehaviour {
	public ItemType type;
	public int value;
	public float duration;
	public PlayerControl cntl;
	
	public void enable(){
	}
}
