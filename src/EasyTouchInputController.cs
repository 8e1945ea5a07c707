/*
 * Press handler placed on each pad button; the button GameObject's name picks the action, with A
 * to D firing the bound skill through the player's InputPad and R2 calling actionBaoqi.
 */
using UnityEngine;

public class EasyTouchInputController : MonoBehaviour
{
    InputPad pad;

	// Use this for initialization
	void Start () {
        
	}
	
    void OnDestroy()
    {
       
    }

	// Update is called once per frame
	void Update () {

	}
	
	void OnDown () 
    {
        // Presses are ignored while player 1's object is gone.
        if (Game.playerObject == null)
        {
            return;
        }

        // The pad is looked up on the first press and then reused by every later press on this
        // button.
        if (pad == null)
        {
            pad = Game.playerObject.GetComponent<InputPad>();
        }

        // A hero with zero or negative hp cannot fire skills from the touch pad.
        if (Game.playerObject.GetComponent<PlayerControl>().hp <= 0)
        {
            return;
        }

        // The button name serves twice: as the lookup key for the skill id and as the key stored
        // on the skill sequence, which later presses compare against. Names other than A to D and
        // R2 do nothing.
        if (transform.name == "A")
        {
            pad.actionAttack(pad.getSkillId(transform.name), transform.name);
        }
        else if (transform.name == "B")
        {
            pad.actionAttack(pad.getSkillId(transform.name), transform.name);
        }
        else if (transform.name == "C")
        {
            pad.actionAttack(pad.getSkillId(transform.name), transform.name);
        }
        else if (transform.name == "D")
        {
            pad.actionAttack(pad.getSkillId(transform.name), transform.name);
        }
        else if (transform.name == "R2")
        {
            pad.actionBaoqi();
        }
    }
	
	void OnPressed () 
    {
        Debug.Log("OnPressed:" + transform.name);
    }

    void OnUp()
    {


    }
    
}
