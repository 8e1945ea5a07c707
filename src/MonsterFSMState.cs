using UnityEngine;

/// <summary>
/// A monster AI state: a component on the monster whose own Update does its work while it is the
/// FSM's current state and enabled (MonsterFSM.pause disables it).
/// </summary>
public class MonsterFSMState : FSMState {
	public MonsterFSM this_fsm;
	
	protected float entered;
	
	protected MonsterControl cntl{
		get{ return this_fsm.cntl; }
	}
	
	protected bool current{
		get{ return this_fsm!=null && this_fsm.current()==this; }
	}
	
	public override void enter(FSM fsm){
		entered=Time.time;
	}
	
	protected float elapsed{
		get{ return Time.time-entered; }
	}
	
	protected void change(string name){
		this_fsm.change(name);
	}
}
