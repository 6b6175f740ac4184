// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Objects, game objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
            if (xNull || yNull) return xNull == yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Instantiate(original, position, rotation);

        public static void Destroy(Object obj)
        {
            if (obj != null) EngineHost.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Any object in a hierarchy marks its root to be kept; Unity keeps only root objects
            // and merely warns for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, keepOnLoad, isPrefab;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string can be set here; Unity throws for a tag that is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_Active;

        public bool activeInHierarchy
            => !destroyed && m_Active && (transform.m_Parent == null ? !isPrefab : transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (activeInHierarchy != was) Lifecycle.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            c.OnAdded();
            if (c is Behaviour b) b.Refresh();
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            EngineHost.components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectActive(list);
            return list.ToArray();
        }

        void CollectActive<T>(List<T> list)
        {
            if (!m_Active) return;
            foreach (var c in components)
                if (c is T t) list.Add(t);
            foreach (var child in transform.children) child.gameObject.CollectActive(list);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in EngineHost.objects)
                if (go.activeInHierarchy && PathMatches(go, name)) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in EngineHost.objects)
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        // "name", "a/b" (b with parent a) or "/a/b" (from a root).
        static bool PathMatches(GameObject go, string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.m_Parent)
                if (t == null || t.gameObject.name != parts[i]) return false;
            return !path.StartsWith("/") || t == null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

        // Called once after AddComponent attached it (not for clones).
        internal virtual void OnAdded() { }

        // Called once per frame by EngineHost.Step for the stand-in's own timed components.
        internal virtual void Advance() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, live;

        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
        }

        public bool isActiveAndEnabled => m_Enabled && !destroyed && go.activeInHierarchy;

        // Brings Awake / OnEnable / OnDisable up to date with the object's current state.
        internal void Refresh()
        {
            if (destroyed || EngineHost.building) return;
            bool active = go.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Awaken();
                if (destroyed) return;
                active = go.activeInHierarchy;
            }
            bool should = active && m_Enabled;
            if (should && !live) { live = true; Enabled(); }
            else if (!should && live) { live = false; Disabled(); }
            if (!active) Deactivated();
        }

        internal virtual void Awaken() { }
        internal virtual void Enabled() { }
        internal virtual void Disabled() { }
        internal virtual void Deactivated() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, startQueued;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopAllCoroutines()
        {
            foreach (var c in routines.ToArray()) EngineHost.FinishCoroutine(c);
        }

        internal override void Awaken() => Lifecycle.Call(this, "Awake");

        internal override void Enabled()
        {
            Lifecycle.Call(this, "OnEnable");
            if (!started && !startQueued && !destroyed)
            {
                startQueued = true;
                EngineHost.pendingStarts.Add(this);
            }
        }

        internal override void Disabled() => Lifecycle.Call(this, "OnDisable");
        internal override void Deactivated() => StopAllCoroutines();
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }

        // Keeps the world position, rotation and scale, as Unity does.
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            if (p != null)
            {
                Vector3 ps = p.lossyScale;
                scale = new Vector3(ps.x != 0 ? scale.x / ps.x : m_LocalScale.x, ps.y != 0 ? scale.y / ps.y : m_LocalScale.y,
                    ps.z != 0 ? scale.z / ps.z : m_LocalScale.z);
            }
            m_LocalScale = scale;
            if (go.activeInHierarchy != was) Lifecycle.Refresh(go);
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            // The parent's rotation and scale are not applied: world position is the parent's
            // world position plus the local position, and the setter mirrors this. Unity
            // transforms the local position by the parent's full matrix, so a child at local
            // (1,0,0) under a parent turned 90 degrees about y sits at (0,0,-1) in Unity but at
            // (1,0,0) here.
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) return m_LocalScale;
                Vector3 p = m_Parent.lossyScale;
                return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            }
        }

        internal Transform root => m_Parent == null ? this : m_Parent.root;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Direct children by name, or a "a/b" path; inactive ones included.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
