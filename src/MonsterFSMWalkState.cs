using UnityEngine;

public class MonsterFSMWalkState : MonsterFSMState {
	public static readonly string STATE_NAME="Walk";
}
