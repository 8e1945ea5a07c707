using UnityEngine;

/// <summary>
/// A monster AI state, a component on the monster that MonsterFSM enables while it is current.
/// </summary>
public class MonsterFSMState : FSMState {
	public MonsterFSM this_fsm;
}
