using UnityEngine;


/// <summary>
/// Starts a looping quarter-turn rotation tween on this object when it is enabled.
/// </summary>
public class RotateSample : MonoBehaviour 
{
	private void Start () 
    {
		// spins this .25 revolutions in the X axis in a cartoony bouncing effect
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
