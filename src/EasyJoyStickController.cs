/*
 * Connects the on-screen joystick and skill buttons to the rest of the game. Joystick move events
 * store the stick axes in two static fields, which InputPad reads each frame to walk the hero, and
 * the move-end event sets both back to zero. Each frame, the four pad buttons A to D are tinted
 * gray when the hero's mana is below the first-step cost of the skill bound to that key, and white
 * otherwise. At start, the button icons are taken from one of two texture sets, chosen by the
 * player's vocation.
 */
using UnityEngine;

public class EasyJoyStickController : MonoBehaviour {
	
	/// <summary>
	/// The axis fields are static so InputPad can read them without a reference to this component.
	/// Both are zero while the stick is at rest, and InputPad treats that as no movement.
	/// </summary>
	public static float joyPositionX = 0;
	public static float joyPositionY;
	
	public static EasyJoyStickController instance;
	
	/// <summary>
	/// These are static events, so OnDestroy must unsubscribe. Otherwise the events would keep
	/// calling into a destroyed component.
	/// </summary>
	private void Start() {
		EasyJoystick.On_JoystickMove += OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;

		initIcons();
	}
	
	private void Awake() {
		instance = this;
	}
	
	private void OnDestroy() {
		EasyJoystick.On_JoystickMove -= OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
	}
	
	private void Update() {
		if (Game.playerObject == null) {
			return;
		}
		string[] keys = new string[4]{"A", "B", "C", "D"};
		for (int i = 0; i < keys.Length; i++) 
        {
			// The skill id comes from InputPad.getSkillId for the same key and is looked up at
			// level 1, so the cost checked here is the level-1 first-step mp.
			string id = Game.playerObject.GetComponent<InputPad>().getSkillId(keys[i]);
			Schemas.SkillConfigSkillsLvConfig skill = SkillDataConfig.getInstance().findBySkillId(id, 1);
			
			Transform keyObj = transform.Find("Pad/" + keys[i]);
			EasyButton button = keyObj.GetComponent<EasyButton>();


            // Continuous skills are checked before hurt-trigger skills. A skill with neither list
            // leaves the button's color unchanged.
            if (skill.continuousSkill == null)
            {
                if (skill.hurtTriggerSkill != null)
                {
                    if (Game.playerObject.GetComponent<PlayerControl>().mp < skill.hurtTriggerSkill[0].mp)
                    {
                        button.buttonNormalColor = Color.gray;
                    }
                    else
                    {
                        button.buttonNormalColor = Color.white;
                    }
                }
            }
            else
            {
                if (Game.playerObject.GetComponent<PlayerControl>().mp < skill.continuousSkill[0].mp)
                {
                    button.buttonNormalColor = Color.gray;
                }
                else
                {
                    button.buttonNormalColor = Color.white;
                }
            }
		}
	}

	private void initIcons() {
		string[] textures1 = new string[] {
		"1000101", "1000102", "1000103", "1000104"};

		string[] textures2 = new string[] {
			"1000206", "1000208", "1000201", "1000204"};

		string[] keys = new string[4]{"A", "B", "C", "D"};

		// Vocation 1 uses the first icon set and any other vocation uses the second. The texture
		// arrays are index-aligned with keys, so keys[i] gets textures[i].
		if (Game.player.getVocation() == 1) {
			for (int i = 0; i < keys.Length; i++) {
				Transform keyObj = transform.Find("Pad/" + keys[i]);

				EasyButton button = keyObj.GetComponent<EasyButton>();

				button.NormalTexture = Resources.Load("ui/skill_icon/" + textures1[i]) as Texture2D;
			}
			
		}
		else {
			for (int i = 0; i < keys.Length; i++) {
				Transform keyObj = transform.Find("Pad/" + keys[i]);

				EasyButton button = keyObj.GetComponent<EasyButton>();

				button.NormalTexture = Resources.Load("ui/skill_icon/" + textures2[i]) as Texture2D;
			}
		}
	}
	
	/// <summary>
	/// Zeroing both axes makes InputPad stop the walk sound and cross-fade to the ready animation.
	/// </summary>
	private void OnJoystickMoveEnd(MovingJoystick move) {
		joyPositionX = 0;
		joyPositionY = 0;
	}
	
	private void OnJoystickMove(MovingJoystick move) {
		joyPositionX = move.joystickAxis.x;
		joyPositionY = move.joystickAxis.y;
	}
}
