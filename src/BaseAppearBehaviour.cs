/*
 * Base for monster entrance effects: initWithParams stores the parameter dictionary and calls the
 * overridable init only when a BaseControl sits on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
//出场方式
public class BaseAppearBehaviour : MonoBehaviour
{
    protected Dictionary<string, object> dictParams;
    protected BaseControl cntl;
	// Use this for initialization
	void Start () {
	    
	}
    public virtual void initWithParams(Dictionary<string, object> dictParams)
    {
        this.dictParams = dictParams;
        cntl = GetComponent<BaseControl>();
        if (cntl != null)
        {
            init();
        }
    }
    public virtual bool init()
    {
        return true;
    }
}
