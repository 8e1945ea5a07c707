using UnityEngine;

public class MonsterFSMFloatState : MonsterFSMState {
	public static readonly string STATE_NAME="Float";
}
