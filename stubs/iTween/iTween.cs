// Replacement for the iTween animation library, written from what the game's two samples call:
// MoveBy and RotateBy move or turn an object by an amount (x, y, z; turns in revolutions) over
// one second after "delay", with the named ease and loop type (loop, pingPong).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount, start;
    bool rotate;
    /// <summary>
    /// The duration stays at 1 second because no "time" argument is read, unlike iTween, which
    /// takes the tween's length from "time".
    /// </summary>
    float time = 1, delay, began = -1;
    /// <summary>
    /// Without a loopType the stub repeats the tween forever, unlike iTween, whose default loop
    /// type is none, so a tween there runs once.
    /// </summary>
    string ease = "easeOutExpo", loop = "loop";
    bool backwards;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveBy(GameObject target, Hashtable args) { add(target, args, false); }
    public static void RotateBy(GameObject target, Hashtable args) { add(target, args, true); }

    static void add(GameObject target, Hashtable args, bool rotate)
    {
        iTween t = target.AddComponent<iTween>();
        t.rotate = rotate;
        t.amount = new Vector3(number(args, "x"), number(args, "y"), number(args, "z")) * (rotate ? 360 : 1);
        t.delay = number(args, "delay");
        if (args.ContainsKey("easeType")) t.ease = args["easeType"].ToString();
        if (args.ContainsKey("loopType")) t.loop = args["loopType"].ToString();
        t.start = rotate ? target.transform.localEulerAngles : target.transform.localPosition;
        t.began = Time.time + t.delay;
    }

    static float number(Hashtable args, string key)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture) : 0;
    }

    void Update()
    {
        if (Time.time < began) return;
        float t = Mathf.Clamp01((Time.time - began) / time);
        float eased = evaluate(ease, backwards ? 1 - t : t);
        Vector3 v = start + amount * eased;
        if (rotate) transform.localEulerAngles = v;
        else transform.localPosition = v;
        if (t < 1) return;
        if (loop == "pingPong") backwards = !backwards;
        began = Time.time;
    }

    static float evaluate(string ease, float t)
    {
        switch (ease)
        {
            case "easeInOutExpo":
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
            case "easeInOutBack":
                const float c = 1.70158f * 1.525f;
                return t < 0.5f
                    ? (Mathf.Pow(2 * t, 2) * ((c + 1) * 2 * t - c)) / 2
                    : (Mathf.Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
            default:
                return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        }
    }
}
