using UnityEngine;

public class HpPanelAction: MonoBehaviour
{
	public HpPanelAction ()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Dispatches on the clicked object's name.
	/// </summary>
	void OnClick()
	{
		switch(this.transform.name)
		{
		case "PauseTips":
			if(Zone.instance != null)
			{
				Zone.instance.pause();
			}
			break;
		case "Panel":
			// Clicking player 1's panel triggers actionBaoqi on player 1's input pad.
			Game.playerObject.GetComponent<InputPad>().actionBaoqi();
			break;
		}
	}
}
