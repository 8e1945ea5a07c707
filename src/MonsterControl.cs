using UnityEngine;

public class MonsterControl : BaseControl {
	public static int monster_id_count=0;
	public Schemas.MonsterConfigMonster attr;
	public int batchIdx;
	public int monsterid;
	public ZoneMonsterBornInfo raw;
	public bool hasAi;
	public MonsterFSM fsm;
	
	public void init(){
	}
}
