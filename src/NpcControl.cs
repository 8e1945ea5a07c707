using UnityEngine;

/// <summary>
/// An NPC of a map, made by NpcConfig.createNpc. A portal (npc_type 3) stays hidden and disabled
/// until Zone shows it once the waves are cleared; enabled, it takes a living hero that comes within
/// reach of it to the next stage. talk() opens the message box with the NPC's words.
/// </summary>
public class NpcControl : MonoBehaviour {
	public Schemas.NpcConfigNpc npc_template;
	public float reach=1.5f;
	
	protected bool used=false;
	
	void Update(){
		if(npc_template.npc_type!=3 || used || Zone.instance==null){
			return;
		}
		foreach(GameObject hero in new GameObject[]{Game.playerObject,Game.player2Object}){
			if(hero==null || hero.GetComponent<BaseControl>().hp<=0){
				continue;
			}
			Vector3 d=hero.transform.position-transform.position;
			if(new Vector2(d.x,d.z).magnitude<=reach){
				used=true;
				Zone.instance.gotoNextStage();
				return;
			}
		}
	}
	
	public void talk(){
		MessagePanel.title=npc_template.words;
		MessagePanel.reset();
		MessagePanel.hideCancelButton=true;
		UIContainer.getInstance().activePanel("MessagePanel",true,true,true);
	}
}
