using UnityEngine;

public class MonsterFSMDeadState : MonsterFSMState {
	public static readonly string STATE_NAME="Dead";
}
