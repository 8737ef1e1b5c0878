// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): Unity's null for destroyed objects, Find, the hierarchy and its maths, activation
// messages and coroutines. The frame itself is in World.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed, destroyQueued;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
        internal object ShallowCopy() { return MemberwiseClone(); }

        public static void Destroy(Object o) { World.QueueDestroy(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>Clones the object (or a component's object) with its children and components into the running scene.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = World.CloneTree(source, null, map);
            World.FinishClone(clone, map);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, dontDestroy;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            World.Register(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var before = World.ActiveStates(this);
            activeSelfValue = value;
            World.ApplyActivation(before);
        }

        /// <summary>
        /// An undefined tag just gives false in this stub, whereas Unity reports an error for a tag
        /// that is not in the project's tag list.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            World.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Finds an active object by name, or by a path such as "Host/Lighting".</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in World.Objects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
        internal virtual void CopyFrom(Component source) { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: switching it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property, which sends them at once on an active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = World.FindMethod(GetType(), methodName, 0);
            return World.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }

    public static class Resources
    {
        /// <summary>Every object of the running scene, active or not, in creation order.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Only GameObjects of the running scene are listed, so asking for a component type
            // gives an empty array and prefabs taken out by World.MakePrefab are missed, whereas
            // Unity also returns components, assets and loaded prefabs.
            var list = new List<T>();
            foreach (GameObject go in World.Objects())
                if (go is T t) list.Add(t);
            return list.ToArray();
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal int tick;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate { }

    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentValue == null ? lp : parentValue.TransformPoint(lp); }
            set { lp = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? lr : parentValue.rotation * lr; }
            set { lr = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 lossyScale { get { return parentValue == null ? ls : Vector3.Scale(parentValue.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent { get { return parentValue; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            if (newParent == parentValue) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            var before = World.ActiveStates(gameObject);
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
            ls = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            World.ApplyActivation(before);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Finds a child, active or not, by name or path.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part) { next = child; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        internal override void CopyFrom(Component source)
        {
            var s = (Transform)source;
            lp = s.lp; lr = s.lr; ls = s.ls;
        }
    }
}
