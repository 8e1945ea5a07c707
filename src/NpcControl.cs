using UnityEngine;

public class NpcControl : MonoBehaviour {
	public Schemas.NpcConfigNpc npc_template;
	
	public void talk(){
	}
}
