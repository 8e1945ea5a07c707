/*
 * Shows a start countdown: on activation it fades the Tips sprite in over 0.7 s for 3, 2, 1 and
 * then fight, one second apart, and then closes its own panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaCountPanel : PanelBase {

  public static ArenaCountPanel instance;
  
	void Start () {
	}

  void Awake()
  {
    instance = this;
  }
	
	void Update () {
	}
  
  public override void activePanel()
  {
    base.activePanel();
    
    StartCoroutine(action());
  }
  
  override public void deactivePanel()
  {
    base.deactivePanel();
  }

  IEnumerator action()
  {
    var alpha = transform.Find("Tips").gameObject.AddComponent<TweenAlpha>();
    alpha.from = 0;
    alpha.to = 1;
    alpha.duration = 0.7f;

    int i = 3;
    // Four one-second steps (three numbers, then fight), so the panel stays up about four seconds.
    while (i >= 1) {
      setSpriteName("Tips", "" + i);
      alpha.ResetToBeginning();
      alpha.enabled = true;
      yield return new WaitForSeconds(1);
      i --;
    }
    setSpriteName("Tips", "fight");
    alpha.ResetToBeginning();
    alpha.enabled = true;
    yield return new WaitForSeconds(1);

    // Closes itself through UIContainer by its own GameObject name.
    UIContainer.getInstance().activePanel(transform.name, false, false, true, false, false, false);
  }

}
