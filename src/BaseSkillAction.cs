using UnityEngine;

public class BaseSkillAction : MonoBehaviour {
}
