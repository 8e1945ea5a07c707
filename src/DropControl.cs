using UnityEngine;

/// <summary>
/// A drop on the ground. The first living hero to come within reach takes it: gold goes to
/// Zone.gold and the bag, hp or mp to the hero; then it is gone.
/// </summary>
public class DropControl : MonoBehaviour {
	public int gold_added;
	public int hp_added;
	public int mp_added;
	public float reach=0.8f;
	
	protected bool taken=false;
	
	void Update(){
		foreach(GameObject hero in new GameObject[]{Game.playerObject,Game.player2Object}){
			if(taken || hero==null){
				continue;
			}
			PlayerControl cntl=hero.GetComponent<PlayerControl>();
			Vector3 d=hero.transform.position-transform.position;
			if(cntl.hp>0 && new Vector2(d.x,d.z).magnitude<=reach){
				take(cntl);
			}
		}
	}
	
	void take(PlayerControl cntl){
		taken=true;
		if(gold_added>0){
			Zone.gold+=gold_added;
			Bag.gold+=gold_added;
			Config.saveFile();
			HpPanel.instance.updateGold();
		}
		cntl.addHp(hp_added);
		cntl.addMp(mp_added);
		Destroy(gameObject);
	}
}
