using UnityEngine;
using System.Collections.Generic;

public class CopyScorePanelAction  : MonoBehaviour {
   
	static Dictionary<string, int> fm;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		switch(transform.name)
		{
			// Closing the score panel by button skips the timed finish and always returns to copy
			// selection.
			case "CloseBtn":
				UIContainer.getInstance().activePanel("CopyScorePanel",false,false,true,false,false,false);
				Application.LoadLevel("SelectCopyScene");
				break;
		}
	}
}
