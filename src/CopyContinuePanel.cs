/*
 * Stores the most recently awakened instance in a static field and leaves showing and hiding to
 * PanelBase.
 */
using UnityEngine;
using Schemas;

public class CopyContinuePanel : PanelBase {

	public static CopyContinuePanel instance;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		instance = this;	
	}
	
	public override void activePanel ()
	{
		base.activePanel ();
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
}
