using UnityEngine;

/// <summary>
/// An Atk, Defend or Cri bonus of value on the hero for duration seconds, shown in the HUD's buff
/// list meanwhile.
/// </summary>
public class AttrBuff : MonoBehaviour {
	public ItemType type;
	public int value;
	public float duration;
	public PlayerControl cntl;
	
	int idx{
		get{ return cntl.playerType==GamePlayerType.P1 ? 0 : 1; }
	}
	
	public void enable(){
		change(value);
		HpPanel.instance.addBuff(idx,this);
		Invoke("finish",duration);
	}
	
	void finish(){
		change(-value);
		HpPanel.instance.removeBuff(idx,this);
		Destroy(this);
	}
	
	void change(int delta){
		switch(type){
		case ItemType.Atk:
			cntl.atk+=delta;
			break;
		case ItemType.Defend:
			cntl.def+=delta;
			break;
		case ItemType.Cri:
			cntl.crit+=delta;
			break;
		}
	}
}
