using UnityEngine;

public class MonsterFSMFallState : MonsterFSMState {
	public static readonly string STATE_NAME="Fall";
}
