// Stand-in for the Unity player around the game: the host-facing side of the engine stand-in. It
// starts the first object or a scene, runs frames, turns a player's typed commands into input (keys,
// axes, the on-screen joystick and buttons, touches on NGUI objects, world clicks, typed text, OnGUI
// buttons) and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Empties the engine, then builds one object carrying <paramref name="first"/>, or
        /// the scene of that name when one is given.</summary>
        public static void start(string assets, string save, Type first, string scene)
        {
            Engine.reset(assets, save);
            EasyJoystick.hold(0, 0);
            EasyButton.releaseAll();
            if (scene != null) Engine.loadLevel(scene);
            else new GameObject(first.Name).AddComponent(first);
        }

        /// <summary>Runs one command line; what it prints goes to the console. A command that
        /// names nothing there is says so and changes nothing.</summary>
        public static void command(string line)
        {
            try { run(line); }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
            catch (FormatException e) { Console.WriteLine(e.Message); }
        }

        static void run(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            string arg = w.Length > 1 ? w[1] : "", rest = w.Length > 2 ? w[2] : "";
            switch (w[0])
            {
                case "wait": Engine.run(number(arg)); return;
                case "key":
                    Input.press(key(arg)); Engine.frame();
                    Input.release(key(arg)); Engine.frame();
                    return;
                case "hold": Input.press(key(arg)); break;
                case "release": Input.release(key(arg)); break;
                case "axis": Input.setAxis(arg, number(rest)); return;
                case "stick": EasyJoystick.hold(number(arg), number(rest)); break;
                case "button": EasyButton.press(arg, rest == "down"); break;
                case "click": if (!click(find(line.Trim().Substring(6)))) return; break;
                case "drag": if (!UICamera.drag(find(arg), new Vector2(number(rest), 0))) return; break;
                case "type": find(arg).GetComponent<UIInput>().value = rest; break;
                case "guiclick": GUI.mouseClicked = line.Trim().Substring(9); break;
                case "screen": Console.Write(screen()); return;
                default: Console.WriteLine("unknown command: " + line); return;
            }
            Engine.frame();
        }

        static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        static KeyCode key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s); }

        /// <summary>An object by its path from its root, active or not.</summary>
        public static GameObject find(string path)
        {
            int slash = path.IndexOf('/');
            string root = slash < 0 ? path : path.Substring(0, slash);
            foreach (Transform t in Engine.roots.ToArray())
            {
                if (t.name != root) continue;
                Transform found = slash < 0 ? t : t.Find(path.Substring(slash + 1));
                if (found != null) return found.gameObject;
            }
            throw new ArgumentException("nothing at " + path);
        }

        static bool isUi(Transform root) { return root.GetComponentsInChildren<UICamera>().Length > 0; }

        /// <summary>A touch on an NGUI object, or a mouse click on a world object through the main camera.</summary>
        public static bool click(GameObject target)
        {
            if (isUi(target.transform.root))
            {
                if (UICamera.click(target)) return true;
                Console.WriteLine("cannot touch " + target.name);
                return false;
            }
            UICamera.lastHit = new RaycastHit();
            Input.click(Camera.main.WorldToScreenPoint(target.transform.position));
            return true;
        }

        /// <summary>The open panels with their visible widgets, the actors with position and clip,
        /// the looping audio (music) and what OnGUI drew.</summary>
        public static string screen()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat(CultureInfo.InvariantCulture, "== {0}  t={1:0.0}s\n", Application.loadedLevelName, Time.time);
            foreach (Transform root in Engine.roots.ToArray())
            {
                if (!root.gameObject.activeInHierarchy) continue;
                if (isUi(root))
                {
                    foreach (Transform panel in root)
                    {
                        if (!panel.gameObject.activeInHierarchy || panel.GetComponent<Camera>() != null || panel.localScale == Vector3.zero) continue;
                        s.Append("panel " + panel.name + "\n");
                        widgets(panel, "", s);
                    }
                }
                else actors(root, s);
            }
            foreach (AudioSource a in looping())
                s.Append("audio " + a.clip.name + (a.mute ? " (muted)" : "") + "\n");
            foreach (string g in GUI.drawn) s.Append("gui " + g.Replace("\n", " | ") + "\n");
            return s.ToString();
        }

        static void widgets(Transform t, string path, StringBuilder s)
        {
            foreach (Transform c in t)
            {
                if (!c.gameObject.activeSelf || c.localScale == Vector3.zero) continue;
                string p = path + c.name;
                List<string> seen = new List<string>();
                UIWidget w = c.GetComponent<UIWidget>();
                if (w == null || w.alpha > 0.01f)
                {
                    UILabel l = c.GetComponent<UILabel>();
                    UISprite sp = c.GetComponent<UISprite>();
                    UITexture tx = c.GetComponent<UITexture>();
                    UIToggle tg = c.GetComponent<UIToggle>();
                    UIProgressBar bar = c.GetComponent<UIProgressBar>();
                    UIInput input = c.GetComponent<UIInput>();
                    if (l != null && l.text != "") seen.Add("label \"" + l.text.Replace("\n", " | ") + "\"");
                    if (sp != null && sp.spriteName != "") seen.Add("sprite " + sp.spriteName + (sp.fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", sp.fillAmount) : ""));
                    if (tx != null && tx.mainTexture != null) seen.Add("texture " + tx.mainTexture.name);
                    if (tg != null) seen.Add(tg.value ? "toggle on" : "toggle off");
                    if (bar != null) seen.Add(string.Format(CultureInfo.InvariantCulture, "bar {0:0.00}", bar.value));
                    if (input != null) seen.Add("input \"" + input.value + "\"");
                    if (w != null && w.alpha < 0.99f) seen.Add(string.Format(CultureInfo.InvariantCulture, "alpha {0:0.00}", w.alpha));
                    if (seen.Count > 0) s.Append("  " + p + ": " + string.Join(", ", seen) + "\n");
                }
                widgets(c, p + "/", s);
            }
        }

        static void actors(Transform root, StringBuilder s)
        {
            foreach (Animation a in root.GetComponentsInChildren<Animation>())
            {
                Transform actor = a.name == "body" && a.transform.parent != null ? a.transform.parent : a.transform;
                if (actor.lossyScale.x == 0) continue;
                string path = actor.name;
                for (Transform p = actor.parent; p != null; p = p.parent) path = p.name + "/" + path;
                Vector3 turn = actor.localEulerAngles;
                s.Append("actor " + path + " " + actor.position + (turn == Vector3.zero ? "" : " turned " + turn)
                    + (a.transform.lossyScale.x < 0 ? " mirrored" : "") + " " + (a.playing ?? "-") + "\n");
            }
        }

        static List<AudioSource> looping()
        {
            List<AudioSource> playing = new List<AudioSource>();
            foreach (Behaviour b in Engine.behaviours)
            {
                AudioSource a = b as AudioSource;
                if (a != null && !a.destroyed && a.loop && a.isPlaying && a.go.activeInHierarchy) playing.Add(a);
            }
            return playing;
        }
    }
}
