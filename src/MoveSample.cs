using UnityEngine;


/// <summary>
/// Starts a looping two-unit back-and-forth tween on this object as soon as it is enabled.
/// </summary>
public class MoveSample : MonoBehaviour 
{

	private void Start () 
    {
		// moves this 2 units in the x direction and back again, starting 100 milliseconds in the future
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
