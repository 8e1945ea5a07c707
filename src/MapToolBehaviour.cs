using UnityEngine;

/// <summary>
/// A layer of a stage; an After layer scrolls after the camera at speed_ratio of its pace.
/// </summary>
public class MapToolBehaviour : MonoBehaviour {
	public MapToolType type=MapToolType.After;
	public float speed_ratio=1;
}
