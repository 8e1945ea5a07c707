using UnityEngine;

/// <summary>
/// Entry scene: goes straight to the login scene.
/// </summary>
public class Startup : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Application.LoadLevel("LoginScene");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
