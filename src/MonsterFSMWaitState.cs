using UnityEngine;

public class MonsterFSMWaitState : MonsterFSMState {
	public static readonly string STATE_NAME="Wait";
}
