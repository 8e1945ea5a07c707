/*
 * Places a monster at once at Game.findLeft or Game.findRight plus the offset, using findLeft for
 * a negative x offset. It then starts its control after a random 1 to 1.8 s and removes itself.
 */
using UnityEngine;

public class MoveToAppearBehaviour : BaseAppearBehaviour
{
    public Vector3 offset = Vector3.zero;
    public bool absolute = false;
	// Use this for initialization
	void Start()
	{
	    Transform obj=transform.Find("body");

	    obj.localPosition=Vector3.zero;
    }
	
	// Update is called once per frame
	void Update () {
	}
    public override bool init()
    {
        base.init();
        // offset is required here; a missing key makes the dictionary indexer throw.
        offset = (Vector3)dictParams["offset"];
        MonsterControl cntl = GetComponent<MonsterControl>();
        // For example, an offset of (-2,0,0) uses findLeft and lands two units further along -x
        // from that point.
        Vector3 target = offset.x<0 ? Game.findLeft() : Game.findRight();
        target += offset;
        cntl.collider.enabled = true;
        transform.position = target;
        transform.Find("body").localPosition = Vector3.zero;
		Invoke("action", Random.Range(1f, 1.8f));
        return true;
    }
	void action()
	{
		MonsterControl cntl = GetComponent<MonsterControl>();
		cntl.init();
		Destroy(this);
	}
    void finish()
    {
        MonsterControl cntl = GetComponent<MonsterControl>();
        cntl.collider.enabled = true;
        cntl.init();
        cntl.anim.Play("ready");
        Destroy(GetComponent<MoveAction>());
        Destroy(this);
    }
}
