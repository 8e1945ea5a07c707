/*
 * Brings a monster in from a ground crack effect toward the player's side. init mirrors the offset
 * and the facing when the player is to the monster's left. It spawns the crack effect one unit
 * toward that side and gives every renderer the crack shader, with that x and the side as
 * parameters. After 0.1 s the action coroutine plays thunder and the move animation while a
 * MoveAction slides the monster by the offset. At two seconds finish starts the control, enables
 * the collider, plays ready and removes the move, the effect and itself.
 */
using System.Collections;
using UnityEngine;

public class MoveFromLieFengAppearBehaviour : BaseAppearBehaviour
{
    public Vector3 offset = Vector3.zero;
    public bool absolute = false;
    protected GameObject effect;
	// Use this for initialization
	void Start ()
	{
	    Transform obj=transform.Find("body");
	    
	    obj.localPosition=Vector3.zero;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
    IEnumerator action()
    {
        yield return new WaitForSeconds(0.1f);
        MonsterControl cntl = GetComponent<MonsterControl>();
        
        
        cntl.playSound("The_thunder", false);
        MoveAction ma = gameObject.AddComponent<MoveAction>();
        ma.offset_x = offset.x;
        ma.offset_y = offset.y;
        ma.offset_z = offset.z;
        ma.duration = 0.9f * Random.Range(1, 2f);
        ma.enable();
        cntl.anim.Play("move");
    }
    public override bool init()
    {
        base.init();
        if (dictParams.ContainsKey("offset"))
        {
            offset = (Vector3)dictParams["offset"]; 
        }
        
        // left is true when the player's x is smaller. For example, with the player at 0 and the
        // monster at 5, an offset x of 3 becomes -3 and the monster turns left.
        bool left=Game.playerObject.transform.localPosition.x < cntl.transform.localPosition.x;
        
        if (left)
        {
            offset.x = -offset.x;
            cntl.changeOriToLeft();
        }
        
        ResourceHelper.Instantiate("effect/liefeng", "effect/liefeng", delegate(string name, Object res)
        {
            effect = (GameObject)Instantiate(res);
            effect.transform.name = "LieFeng";
            effect.transform.localPosition = new Vector3(transform.localPosition.x + 1 * (left ? -1 : 1),
                1, transform.localPosition.z);
            effect.transform.localScale = Vector3.one;
            effect.transform.localEulerAngles = Vector3.zero;
        },true);
        
            foreach (var mr in transform.GetComponentsInChildren<MeshRenderer>())
            {
                mr.material.shader = Shader.Find("Custom/LieFengShader");
                mr.material.SetFloat("_LandX", transform.position.x + 1 * (left? -1 : 1));
                mr.material.SetInt("_Left",left?1:0);
            }
            
            foreach (var mr in transform.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                mr.material.shader = Shader.Find("Custom/LieFengShader");
                mr.material.SetFloat("_LandX", transform.position.x + 1 * (left? -1 : 1));
                mr.material.SetInt("_Left", left ? 1 : 0);
            }
            StartCoroutine(action());
            // Two seconds outlasts the longest move: the 0.1 s wait plus at most 1.8 s of
            // movement.
            Invoke("finish", 2f);
        return true;
    }
    private void finish()
    {
        MonsterControl mc = GetComponent<MonsterControl>();
        mc.init();
        mc.collider.enabled = true;
        mc.anim.Play("ready");
        Destroy(GetComponent<MoveAction>());
        Destroy(effect);
        Destroy(this);
    }
}
