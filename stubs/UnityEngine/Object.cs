// Stand-in for the Unity 4 engine: the object model (Object with Unity's null rule, GameObject,
// Component, Behaviour, MonoBehaviour, Transform) and the yield instructions of coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Marks a non-public field that Instantiate copies, as Unity's serializer does.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name is returned here; Unity's Object.ToString adds the type in brackets after
        /// the name.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.instantiate(original, true); }
        public static void Destroy(Object obj) { Engine.destroy(obj, false); }
        public static void DestroyImmediate(Object obj) { Engine.destroy(obj, true); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (awoken && go.activeInHierarchy) Engine.send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.cancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.cancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.isInvoking(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.startCoroutine(this, Engine.send(this, methodName) as IEnumerator, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.stopCoroutines(this, methodName); }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
        internal Coroutine(Engine.Routine routine) { this.routine = routine; }
    }

    public class AsyncOperation : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class GameObject : Object
    {
        internal readonly Transform mTransform;
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        /// <summary>False for prefab assets, which are outside the scene until instantiated.</summary>
        internal readonly bool inScene;

        /// <summary>
        /// Any string can be set as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            inScene = scene;
            mTransform = new Transform();
            mTransform.go = this;
            mTransform.awoken = true;
            components.Add(mTransform);
            if (scene) Engine.roots.Add(mTransform);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return inScene && activeChain; } }
        internal bool activeChain
        {
            get { return !destroyed && mActive && (mTransform.mParent == null || mTransform.mParent.go.activeChain); }
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            bool was = activeInHierarchy;
            mActive = value;
            Engine.activationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return Engine.addComponent(this, componentType, true); }

        public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>This object and its descendants, depth first, active objects only.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            collect(this, found);
            return found.ToArray();
        }
        static void collect<T>(GameObject g, List<T> found) where T : Component
        {
            if (!g.activeChain) return;
            foreach (Component c in g.components) if (!c.destroyed && c is T) found.Add((T)c);
            foreach (Transform t in g.mTransform.mChildren.ToArray()) collect(t.go, found);
        }

        public void SendMessage(string methodName) { Engine.sendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.sendMessage(this, methodName, value, true); }

        /// <summary>An active object by name, or by path from a root when the name holds '/'.</summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (GameObject g in Engine.sceneObjects())
            {
                if (g.name != first) continue;
                if (slash < 0) return g;
                Transform t = g.transform.Find(name.Substring(slash + 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined just gives an empty array here; Unity throws for such a tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in Engine.sceneObjects()) if (g.tag == tag) found.Add(g);
            return found.ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mPos = Vector3.zero, mScale = Vector3.one;
        Quaternion mRot = Quaternion.identity;

        public Vector3 localPosition { get { return mPos; } set { mPos = value; } }
        public Quaternion localRotation { get { return mRot; } set { mRot = value; } }
        public Vector3 localScale { get { return mScale; } set { mScale = value; } }
        public Vector3 localEulerAngles { get { return mRot.eulerAngles; } set { mRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return mParent == null ? mPos : mParent.TransformPoint(mPos); }
            set { mPos = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? mRot : mParent.rotation * mRot; }
            set { mRot = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// The scales are multiplied axis by axis and the parents' rotations are ignored; Unity
        /// derives lossyScale from the world matrix, so under a rotated, unevenly scaled parent the
        /// two give different results.
        /// </summary>
        public Vector3 lossyScale { get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = mPos + mRot * Vector3.Scale(mScale, p);
            return mParent == null ? v : mParent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (mParent != null) p = mParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(mRot) * (p - mPos);
            return new Vector3(div(v.x, mScale.x), div(v.y, mScale.y), div(v.z, mScale.z));
        }
        static float div(float a, float b) { return b == 0 ? a : a / b; }

        /// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
        public Transform parent { get { return mParent; } set { setParent(value, true); } }
        public Transform root { get { return mParent == null ? this : mParent.root; } }

        internal void setParent(Transform p, bool keepWorld)
        {
            if (ReferenceEquals(p, mParent)) return;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (mParent != null) mParent.mChildren.Remove(this);
            else if (go.inScene) Engine.roots.Remove(this);
            mParent = p;
            if (p != null) p.mChildren.Add(this);
            else if (go.inScene) Engine.roots.Add(this);
            if (keepWorld)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                mScale = new Vector3(ps.x == 0 ? mScale.x : ws.x / ps.x, ps.y == 0 ? mScale.y : ws.y / ps.y, ps.z == 0 ? mScale.z : ws.z / ps.z);
            }
            Engine.activationChanged(go, was);
        }

        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }
        public void SetAsLastSibling()
        {
            List<Transform> list = mParent != null ? mParent.mChildren : Engine.roots;
            list.Remove(this);
            list.Add(this);
        }

        /// <summary>A child by name, or a descendant by a path of names; inactive ones are found too.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.mChildren.Find(c => !c.destroyed && c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
    }
}
