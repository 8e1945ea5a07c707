using UnityEngine;

public class MonsterFSMStandState : MonsterFSMState {
	public static readonly string STATE_NAME="Stand";
}
