using UnityEngine;

public class MonsterFSMHurtBackState : MonsterFSMState {
	public static readonly string STATE_NAME="HurtBack";
}
