// Replacement for the EasyTouch add-on's on-screen joystick and buttons, written from what the game
// calls. The host holds the stick or a button; an active joystick raises its move event every frame
// while the stick is held and its end event on release, and a button sends OnDown, OnPressed (each
// frame held) and OnUp to its own object. Both draw themselves with OnGUI, as EasyTouch does.
using System.Collections.Generic;
using UnityEngine;

public class MovingJoystick
{
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;

    static Vector2 held;
    bool moving;

    /// <summary>Host side: hold the stick at (x, y); (0, 0) lets it go.</summary>
    public static void hold(float x, float y) { held = new Vector2(x, y); }

    void Update()
    {
        if (held.x != 0 || held.y != 0)
        {
            moving = true;
            if (On_JoystickMove != null) On_JoystickMove(new MovingJoystick { joystickAxis = held });
        }
        else if (moving) end();
    }

    void OnDisable() { if (moving) end(); }

    void OnGUI() { GUI.Label(new Rect(0, 0, 100, 100), "joystick" + (moving ? " " + held : "")); }

    void end()
    {
        moving = false;
        if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(new MovingJoystick());
    }
}

public class EasyButton : MonoBehaviour
{
    public Color buttonNormalColor = Color.white;
    public Texture2D NormalTexture { get; set; }

    static readonly HashSet<string> pressed = new HashSet<string>();
    bool down;

    /// <summary>Host side: press or release the buttons of this name.</summary>
    public static void press(string name, bool isDown)
    {
        if (isDown) pressed.Add(name);
        else pressed.Remove(name);
    }

    public static void releaseAll() { pressed.Clear(); }

    void OnGUI() { GUI.Label(new Rect(0, 0, 50, 50), "button " + name + (buttonNormalColor.r < 1 ? " grey" : "") + (down ? " pressed" : "")); }

    void Update()
    {
        bool now = pressed.Contains(name);
        if (now && !down) SendMessage("OnDown");
        else if (now) SendMessage("OnPressed");
        else if (down) SendMessage("OnUp");
        down = now;
    }
}
