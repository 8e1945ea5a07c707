/*
 * Raises the monster's body from four units below to its place, with a random delay and duration.
 * It then starts its MonsterControl, disabled if a pause panel has registered, and removes itself.
 */
using UnityEngine;

public class GroundUpAppearBehaviour : BaseAppearBehaviour {
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}

    public override bool init()
    {
        base.init();
        TweenPosition tp = transform.Find("body").gameObject.AddComponent<TweenPosition>();
        tp.from = new Vector3(0,-4,0);
        tp.to = Vector3.zero;
		tp.delay= 3*Random.Range(0.3f,1f);
        tp.duration = 1*Random.Range(1,2f);
        tp.ignoreTimeScale = true;
        tp.enabled = false;
        tp.enabled = true;
        // For example, a delay of 1.5 s and a duration of 1.2 s fire onBornFinish after 3.2 s.
        Invoke("onBornFinish", tp.duration+tp.delay+0.5f);
        return true;
    }
    private void onBornFinish()
    {
        
        Destroy(transform.Find("body").GetComponent<TweenPosition>());
        MonsterControl cntl = GetComponent<MonsterControl>();
        cntl.init();
        if (PausePanel.instance != null)
        {
            cntl.enabled = false;
        }
        DestroyImmediate(this);
    }
}
