// Stand-in for the Unity 4 engine: the built-in components and assets the scripts use. Cameras
// project orthographically; animations keep named clips with a length; colliders are boxes for
// RaycastAll; renderers, materials, textures and audio keep their values and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Defaults to 3 here; a new Unity camera starts at an orthographic size of 5.
        /// </summary>
        public float orthographicSize = 3;
        /// <summary>
        /// Read-only here and always 1.5, from the fixed 960 by 640 screen; Unity lets a script set
        /// a camera's aspect.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Engine.behaviours)
                    if (b is Camera && !b.destroyed && b.enabled && b.go.tag == "MainCamera" && b.go.activeInHierarchy) return (Camera)b;
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Quaternion r = transform.rotation;
            return transform.position + r * new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x / (2 * orthographicSize * aspect) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 0));
            return new Ray(origin, transform.forward);
        }
    }

    public class AnimationState
    {
        public string name;
        public float length, time, speed = 1, weight = 1;
        public int layer;
        public bool loop, enabled;
    }

    /// <summary>Clips are named in <c>clips</c> as "name:length" or "name:length:loop", comma separated.</summary>
    public class Animation : Behaviour
    {
        public string clips = "";
        public bool playAutomatically = true;
        Dictionary<string, AnimationState> states;
        AnimationState current;

        Dictionary<string, AnimationState> all()
        {
            if (states != null) return states;
            states = new Dictionary<string, AnimationState>();
            foreach (string c in clips.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = c.Trim().Split(':');
                states[p[0]] = new AnimationState { name = p[0], length = p.Length > 1 ? Mathf.parse(p[1]) : 1, loop = p.Length > 2 && p[2] == "loop" };
            }
            return states;
        }

        public AnimationState this[string name] { get { AnimationState s; return all().TryGetValue(name, out s) ? s : null; } }

        /// <summary>The clip playing now, or null.</summary>
        public string playing { get { return current != null && current.enabled ? current.name : null; } }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            if (current != null) current.enabled = false;
            current = s;
            s.time = 0;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// Switches clips at once and ignores fadeLength; Unity blends the clips over that many
        /// seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public bool IsPlaying(string name) { return playing == name; }

        void Awake()
        {
            if (playAutomatically && all().Count > 0) Play(clips.Split(',')[0].Split(':')[0].Trim());
        }

        void Update()
        {
            if (current == null || !current.enabled) return;
            current.time += Time.deltaTime * current.speed;
            if (!current.loop && current.time >= current.length) current.enabled = false;
        }
    }

    /// <summary>
    /// Empty here: none of the members of Unity's Animator exist on it.
    /// </summary>
    public class Animator : Behaviour { }

    /// <summary>A box of <c>size</c> around the object's position plus <c>center</c>.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public static class Physics
    {
        /// <summary>Every enabled collider of an active object that the ray crosses, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject g in Engine.sceneObjects())
            {
                // Only one Collider per object is tested here; Unity tests every collider on an
                // object.
                Collider c = g.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                float d;
                if (crosses(ray, c.bounds, out d)) hits.Add(new RaycastHit { transform = g.transform, collider = c, distance = d, point = ray.origin + ray.direction * d });
            }
            // Hits come back nearest first here; Unity returns them in no set order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static bool crosses(Ray ray, Bounds b, out float distance)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = Math.Max(near, 0);
            return near <= far && far >= 0;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, whereas Unity gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
        public void SetInt(string propertyName, int value) { values[propertyName] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mMaterial;
        public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second unless a script sets length, whereas Unity reports the
        /// clip's real length; AudioSource.isPlaying relies on it.
        /// </summary>
        public float length = 1;
    }

    /// <summary>Keeps what it was told to play; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1;
        float playedAt = -1;
        public bool isPlaying
        {
            get { return playedAt >= 0 && clip != null && (loop || Time.time - playedAt < clip.length); }
        }
        public void Play() { playedAt = Time.time; }
        public void Stop() { playedAt = -1; }
    }
}
