/*
 * Plays the versus intro. Half a second after activation the vs effect is loaded under the vs
 * child. At 2 s the Left and Right tweens are reversed and replayed over 1.5 s while the
 * EasyTouchCore panel loads. At 4 s the panel closes itself.
 */
using System.Collections;
using UnityEngine;

public class StartupPanel : PanelBase
{
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    public override void activePanel()
    {
        base.activePanel();
        StartCoroutine(action());
    }
    private IEnumerator action()
    {
        yield return new WaitForSeconds(0.5f);
        ResourceHelper.Instantiate("effect/vs", "effect/vs", delegate(string name, Object res)
        {
            GameObject obj = (GameObject)Instantiate(res);
            obj.transform.name = "vs";
            obj.transform.parent = transform.Find("vs");
            // Copying the prefab's own local position and scale keeps its authored placement
            // relative to the new parent.
            obj.transform.localPosition = (res as GameObject).transform.localPosition;
            obj.transform.localScale = (res as GameObject).transform.localScale;
            obj.transform.localEulerAngles = Vector3.zero;
        },true);
      
        yield return new WaitForSeconds(1.5f);
        TweenPosition tween = transform.Find("Left").GetComponent<TweenPosition>();
        // Swapping from and to makes the tween play backwards, and because the swap stays on the
        // component, the direction alternates with each activation.
        var temp = tween.from;
        tween.from = tween.to;
        tween.to = temp;
        tween.duration = 1.5f;
        tween.ResetToBeginning();
        tween.enabled = true;
        tween = transform.Find("Right").GetComponent<TweenPosition>();
        temp = tween.from;
        tween.from = tween.to;
        tween.to = temp;
        tween.duration = 1.5f;
        tween.ResetToBeginning();
        tween.enabled = true;
        ResourceHelper.Instantiate("panel/EasyTouchCore", "panel/EasyTouchCore", delegate(string name, Object res)
        {
            GameObject obj = (GameObject)Instantiate(res);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        },true);
        yield return new WaitForSeconds(2f);
        UIContainer.getInstance().activePanel(transform.name, false, false, true);
    }
    public override void deactivePanel()
    {
        base.deactivePanel();
        // The effect is the "vs" object under the panel's own "vs" container.
        Transform vs = transform.Find("vs/vs");
        // Each activation spawns a new effect, so removing it here keeps copies from piling up.
        if (vs != null)
        {
            GameObject.Destroy(vs.gameObject);
        }
    }
}
