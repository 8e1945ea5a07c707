using UnityEngine;

public class MonsterFSMAttackState : MonsterFSMState {
	public static readonly string STATE_NAME="Attack";
}
