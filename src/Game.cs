/*
 * Holds static, process-wide state for up to two players (scene objects, stat records, mode flags)
 * and helper queries over it. initPlayer and initPlayer2 seed level-1 stats from the career config
 * found by each record's vocation, so the vocation must be set before they run. findTarget,
 * findLeft and findRight only consider players whose BaseControl hp is above zero. Most input
 * helpers map joystick buttons, axes and keys to menu actions and share one 0.2-second debounce
 * timestamp, so a hit on any of them blocks all the others for that interval. exitGame opens a
 * confirmation panel that quits the application.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Game
{
    /// <summary>
    /// Scene object for player one; the target and edge queries skip it while it is null, and both
    /// camera watchers read its transform in Start, so it must be assigned before they start.
    /// </summary>
    public static GameObject playerObject = null;
    public static GameObject player2Object = null;

    /// <summary>
    /// Stat record for player one; initPlayer reads its vocation to pick the career config, so the
    /// vocation must be set first.
    /// </summary>
    public static PlayerDetailData player = new PlayerDetailData();
    public static PlayerDetailData player2 = new PlayerDetailData();

    public static GamePlayerType playerType = GamePlayerType.P1;
    public static GameModeType gameMode = GameModeType.Challege;
    public static int reviveTimes = 0;//复活次数
    public static bool pass = false;
    public static bool openNewZone = false;
    public static string openNewZoneId = string.Empty;
    public static bool hasFinishAll = false;
    /// <summary>
    /// The level is always set to 1, but stats change only when a career config is found; on a null
    /// lookup the record keeps whatever stats it had. Hit rate 100, crit 10 and zero dodge, defence
    /// and anger are fixed values and are not taken from the config.
    /// </summary>
    public static void initPlayer()
    {
        player.setLevel(1);
        Schemas.InitConfigCareer info = CareerFoundConfigData.getInstance().getCareerConfigByID(player.getVocation());
        if (info != null)
        {
            //[ID	Hp	mpMax	atk	Crit	Dodge	Def	path	Angry	Power	Tag]
            player.setHp(info.hp);
            player.setMp(info.mpMax);
            player.setHitRate(100);
            player.setAtk(info.atk);
            player.setCrit(10);
            player.setDodge(0);
            player.setDef(0);
            player.setAngry(0);
        }

    }


    /// <summary>
    /// Same steps as initPlayer, applied to the player2 record and its own vocation.
    /// </summary>
    public static void initPlayer2()
    {
        player2.setLevel(1);
        Schemas.InitConfigCareer info = CareerFoundConfigData.getInstance().getCareerConfigByID(player2.getVocation());
        if (info != null)
        {
            //[ID	Hp	mpMax	atk	Crit	Dodge	Def	path	Angry	Power	Tag]
            player2.setHp(info.hp);
            player2.setMp(info.mpMax);
            player2.setHitRate(100);
            player2.setAtk(info.atk);
            player2.setCrit(10);
            player2.setDodge(0);
            player2.setDef(0);
            player2.setAngry(0);
        }
    }

    /// <summary>
    /// Unlike initPlayer, the lookup result is used without a null check, so the id must exist in
    /// the career config; a model_name of "knight" yields "player/knight".
    /// </summary>
    public static string getPrefabFromCareer(int id)
    {
        return "player/" + CareerFoundConfigData.getInstance().getCareerConfigByID(id).model_name;
    }

    /// <summary>
    /// The config's icon name gets "_small" appended; an icon_name of "mage" yields "mage_small".
    /// </summary>
    public static string getIconFromCareer(int id)
    {
        return CareerFoundConfigData.getInstance().getCareerConfigByID(id).icon_name + "_small";
    }

    /// <summary>
    /// Built purely from the id with no config lookup; id "12" yields "monster_12_small".
    /// </summary>
    public static string getIconFromMonster(string id)
    {
        return "monster_" + id + "_small";
    }

    

    /// <summary>
    /// Collects the living players, then picks one at random. The int overload of Random.Range
    /// excludes its maximum, so the index runs from 0 to Count-1, and with both players alive each
    /// has an even chance.
    /// </summary>
    public static BaseControl findTarget(Vector3 pos)
    {
        List<BaseControl> allPlayers = new List<BaseControl>();
        if (playerObject != null)
        {
            BaseControl bcPlayer1 = playerObject.GetComponent<BaseControl>();
            if (bcPlayer1.hp > 0)
            {
                allPlayers.Add(bcPlayer1);
            }
        }
        if (player2Object != null)
        {
            BaseControl bcPlayer2 = player2Object.GetComponent<BaseControl>();
            if (bcPlayer2.hp > 0)
            {
                allPlayers.Add(bcPlayer2);
            }
        }
        // Returns null when no player object is assigned or every assigned player has hp of zero
        // or less, so callers must handle null.
        if (allPlayers.Count == 0)
        {
            return null;
        }
        return allPlayers[UnityEngine.Random.Range(0, allPlayers.Count)];
    }

    /// <summary>
    /// Returns the position of the living player with the smallest x. With players at x=-2 and x=3
    /// it returns the one at -2. With nobody alive it returns Vector3.zero, which looks the same as
    /// a player standing at the origin.
    /// </summary>
    public static Vector3 findLeft()
    {
        List<Vector3> allPlayers = new List<Vector3>();
        if (playerObject != null)
        {
            BaseControl bcPlayer1 = playerObject.GetComponent<BaseControl>();
            if (bcPlayer1.hp > 0)
            {
                allPlayers.Add(bcPlayer1.transform.position);
            }
        }
        if (player2Object != null)
        {
            BaseControl bcPlayer2 = player2Object.GetComponent<BaseControl>();
            if (bcPlayer2.hp > 0)
            {
                allPlayers.Add(bcPlayer2.transform.position);
            }
        }
        if (allPlayers.Count == 0)
        {
            return Vector3.zero;
        }

        // Sorting ascending by x puts the leftmost position at index 0.
        allPlayers.Sort(delegate(Vector3 x, Vector3 y)
        {
            return x.x.CompareTo(y.x);
        });
        return allPlayers[0];
    }

    public static Vector3 findRight()
    {
        List<Vector3> allPlayers = new List<Vector3>();
        if (playerObject != null)
        {
            BaseControl bcPlayer1 = playerObject.GetComponent<BaseControl>();
            if (bcPlayer1.hp > 0)
            {
                allPlayers.Add(bcPlayer1.transform.position);
            }
        }
        if (player2Object != null)
        {
            BaseControl bcPlayer2 = player2Object.GetComponent<BaseControl>();
            if (bcPlayer2.hp > 0)
            {
                allPlayers.Add(bcPlayer2.transform.position);
            }
        }
        if (allPlayers.Count == 0)
        {
            return Vector3.zero;
        }

        // Comparing y against x reverses the order, so the rightmost position ends up at index 0.
        allPlayers.Sort(delegate(Vector3 x, Vector3 y)
        {
            return y.x.CompareTo(x.x);
        });
        return allPlayers[0];
    }

    /// <summary>
    /// Shared debounce timestamp: every timed helper below compares Time.time with it and updates
    /// it on a hit. A quit detected at t=5.0 makes select, the arrows and the face buttons return
    /// false until t is past 5.2.
    /// </summary>
    public static float last_key_ticket = 0f;
    /// <summary>
    /// With only_return true, JoystickButton1 is ignored and only button 6 and Escape count.
    /// GetKeyUp is true only in the frame the key is released.
    /// </summary>
    public static bool isQuitKeyUp(bool only_return = false)
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if ((!only_return && Input.GetKeyUp(KeyCode.JoystickButton1))
                || Input.GetKeyUp(KeyCode.JoystickButton6)
                || Input.GetKeyUp(KeyCode.Escape)) /// ESC
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Has no debounce and neither reads nor updates last_key_ticket.
    /// </summary>
    public static bool isHomeKeyDown()
    {
        if (Input.GetKeyDown(KeyCode.Home))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With only_start true, buttons 13 and 0 are ignored. Return is read with GetKey, so holding
    /// it reports true again each time the 0.2-second window passes.
    /// </summary>
    public static bool isSelectKeyUp(bool only_start = false)
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if ((!only_start && (
                Input.GetKeyUp(KeyCode.JoystickButton13)
                || Input.GetKeyUp(KeyCode.JoystickButton0)))
                || Input.GetKeyUp(KeyCode.JoystickButton7)
                || Input.GetKey(KeyCode.Return)) /// Return
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The axis must equal exactly -1, so only a fully deflected stick counts. The arrow key is
    /// read with GetKey, so holding it repeats every 0.2 seconds.
    /// </summary>
    public static bool isUpArrow()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetAxis("Axis 2") == -1 /// PS3 Y
                || Input.GetAxis("Axis 6") == -1 /// Xbox Y
                || Input.GetKey(KeyCode.UpArrow)) /// Up Arrow
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    public static bool isDownArrow()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            // Same check as isUpArrow with the axis sign flipped to +1.
            if (Input.GetAxis("Axis 2") == 1 /// PS3 Y
                || Input.GetAxis("Axis 6") == 1 /// Xbox Y
                || Input.GetKey(KeyCode.DownArrow)) /// Down Arrow
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    public static bool isLeftArrow()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetAxis("Axis 1") == -1 /// PS3 X
                || Input.GetAxis("Axis 5") == -1 /// Xbox X
                || Input.GetKey(KeyCode.LeftArrow)) /// Left Arrow
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    public static bool isRightArrow()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetAxis("Axis 1") == 1 /// PS3 X
                || Input.GetAxis("Axis 5") == 1 /// Xbox X
                || Input.GetKey(KeyCode.RightArrow)) /// Right Arrow
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    public static float getLeftValue(int idx)
    {
        return 0f;
    }

    public static float getRightValue(int idx)
    {
        return 0f;
    }

    public static float getUpValue(int idx)
    {
        return 0f;
    }

    public static float getDownValue(int idx)
    {
        return 0f;
    }

    /// <summary>
    /// Reads with GetKey, so a held key or button reports true again each time the 0.2-second
    /// window passes.
    /// </summary>
    public static bool isAKeyUp()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetKey(KeyCode.JoystickButton13) ||
                Input.GetKey(KeyCode.A) )
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    public static bool isBKeyUp()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetKey(KeyCode.JoystickButton1) ||
                        Input.GetKey(KeyCode.B))
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }
    public static bool isXKeyUp()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetKey(KeyCode.JoystickButton2) ||
                        Input.GetKey(KeyCode.X))
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }
    public static bool isYKeyUp()
    {
        if (Time.time - last_key_ticket > 0.2f)
        {
            if (Input.GetKey(KeyCode.JoystickButton0) ||
                        Input.GetKey(KeyCode.Y))
            {
                last_key_ticket = Time.time;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The L and R helpers from here on skip the debounce and leave last_key_ticket alone. Keyboard
    /// A is also read by isAKeyUp, so one press can satisfy both.
    /// </summary>
    public static bool isL1KeyUp()
    {
        return Input.GetKeyUp(KeyCode.JoystickButton3)
                || Input.GetKeyUp(KeyCode.A);
    }
    public static bool isL2KeyUp()
    {
        return Input.GetKeyUp(KeyCode.JoystickButton4)
                || Input.GetKeyUp(KeyCode.Q);
    }
    /// <summary>
    /// Reports true on every frame the key or button is held, or while the trigger axis sits at
    /// exactly 1.
    /// </summary>
    public static bool isL2KeyDown()
    {
        return Input.GetKey(KeyCode.Joystick4Button4)
               || Input.GetKey(KeyCode.Q)
               || Input.GetAxis("Axis 7") == 1;                   /// Xbox LT
    }
    public static bool isR1KeyUp()
    {
        return Input.GetKeyUp(KeyCode.JoystickButton14)
                || Input.GetKeyUp(KeyCode.JoystickButton8)
                || Input.GetKeyUp(KeyCode.S);
    }
    public static bool isR2KeyUp()
    {
        return Input.GetKeyUp(KeyCode.JoystickButton5)
                || Input.GetKeyUp(KeyCode.W);
    }
    public static bool isR2KeyDown()
    {
        return Input.GetKey(KeyCode.Joystick4Button5)
              || Input.GetKey(KeyCode.W)
              || Input.GetAxis("Axis 8") == 1;                /// Xbox RT
    }

    public static bool isAnyL1KeyDown()
    {
        return false;
    }

    public static bool isAnyR1KeyDown()
    {
        return false;
    }

    public static bool isAnyL2KeyDown()
    {
        return false;
    }

    public static bool isAnyR2KeyDown()
    {
        return false;
    }

    /// <summary>
    /// Sets the shared MessagePanel statics before activating the panel. The confirm delegate calls
    /// Application.Quit, which has no effect when running inside the Unity editor.
    /// </summary>
    public static void exitGame()
    { 
        MessagePanel.title = "是否退出游戏？";
        MessagePanel.reset();
        MessagePanel.delegateConfirmButtonClick = delegate {
            Application.Quit();
        };
        UIContainer.getInstance().activePanel("MessagePanel", true, true, true, false, false, false); 
    }
}
