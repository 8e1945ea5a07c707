using UnityEngine;

public class AngryBuff : MonoBehaviour {
	public PlayerControl cntl;
}
