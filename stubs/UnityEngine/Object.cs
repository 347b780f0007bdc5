// Stand-in for the Unity engine, which can't be had here: objects, components and the scene tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Copies a GameObject (or a component's GameObject) with its children and components; copied
        /// fields that pointed inside the original point at the copy's own parts.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity's Instantiate copies any Object and names the copy with "(Clone)" added. This
            // stub copies only GameObjects and components, so any other Object throws
            // InvalidCastException here, and the copy keeps the original's name unchanged.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(map);
            foreach (Component part in map.Values.OfType<Component>())
            {
                for (Type t = part.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(part) as Object;
                        if (!ReferenceEquals(value, null) && map.ContainsKey(value))
                        {
                            f.SetValue(part, map[value]);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            GameObject.s_roots.Add(copy);
            GameObject.Refresh(copy);
            return map[original];
        }

        /// <summary>
        /// Takes a GameObject and its children out of the scene at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity accepts components too and only destroys at the end of the frame, after
            // sending OnDisable and OnDestroy. This stub casts to GameObject, so a component
            // throws. It marks the whole subtree destroyed at once and, since it never calls
            // Refresh, sends no message at all.
            GameObject g = (GameObject)obj;
            foreach (GameObject part in g.Tree())
            {
                part.m_destroyed = true;
                part.m_components.ForEach(c => c.m_destroyed = true);
            }
            g.transform.parent = null;
            GameObject.s_roots.Remove(g);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            // Unity's DontDestroyOnLoad only acts on root objects and warns for a child. This stub
            // accepts a child and marks its root instead.
            g.Root.m_keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.Scene().Where(g => g.m_active).SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_isEnabled;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (value)
                {
                    Activate();
                }
                else
                {
                    Deactivate();
                }
            }
        }

        internal void Activate()
        {
            if (!m_gameObject.m_active)
            {
                return;
            }
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.Send(this, "Awake");
            }
            if (m_enabled && !m_isEnabled && m_gameObject.m_active)
            {
                m_isEnabled = true;
                Engine.Send(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (m_isEnabled)
            {
                m_isEnabled = false;
                Engine.Send(this, "OnDisable");
            }
        }

        internal override Component Copy()
        {
            Behaviour b = (Behaviour)base.Copy();
            b.m_awoken = false;
            b.m_isEnabled = false;
            b.m_started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> s_roots = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();
        private readonly Transform m_transform;
        private bool m_activeSelf = true;
        internal bool m_active;
        internal bool m_prefab;
        internal bool m_keep;

        /// <summary>
        /// A new object enters the loaded scene as a root.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            s_roots.Add(this);
            Refresh(this);
        }

        /// <summary>
        /// A prefab: kept out of the scene, so it gets no messages and is not found; Instantiate
        /// makes scene copies of it.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            s_roots.Remove(g);
            g.m_prefab = true;
            Refresh(g);
            return g;
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_active; }
        }

        internal GameObject Root
        {
            get { return m_transform.parent == null ? this : m_transform.parent.gameObject.Root; }
        }

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is Behaviour)
            {
                ((Behaviour)c).Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(type.IsInstanceOfType);
        }

        public static GameObject Find(string name)
        {
            return Scene().FirstOrDefault(g => g.m_active && g.name == name);
        }

        /// <summary>
        /// Every object of the loaded scene, active or not, parents before children.
        /// </summary>
        internal static IEnumerable<GameObject> Scene()
        {
            return s_roots.ToArray().SelectMany(r => r.Tree());
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                foreach (GameObject g in child.gameObject.Tree())
                {
                    yield return g;
                }
            }
        }

        /// <summary>
        /// Works out which objects of the subtree changed state first, as a scene load does, then
        /// sends their messages, parents before children.
        /// </summary>
        internal static void Refresh(GameObject g)
        {
            List<GameObject> changed = new List<GameObject>();
            g.Mark(changed);
            foreach (GameObject c in changed)
            {
                c.Notify();
            }
        }

        private void Mark(List<GameObject> changed)
        {
            Transform parent = m_transform.parent;
            bool now = m_activeSelf && !m_destroyed && !Root.m_prefab && (parent == null || parent.gameObject.m_active);
            if (now != m_active)
            {
                m_active = now;
                changed.Add(this);
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.Mark(changed);
            }
        }

        private void Notify()
        {
            bool state = m_active;
            if (!state)
            {
                Engine.StopCoroutines(this);
            }
            foreach (Behaviour b in m_components.OfType<Behaviour>().ToArray())
            {
                if (m_active != state)
                {
                    return;
                }
                if (state)
                {
                    b.Activate();
                }
                else
                {
                    b.Deactivate();
                }
            }
        }

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(name);
            s_roots.Remove(g);
            g.m_activeSelf = m_activeSelf;
            g.m_prefab = true;
            g.m_active = false;
            map[this] = g;
            map[m_transform] = g.m_transform;
            g.m_transform.localScale = m_transform.localScale;
            foreach (Component c in m_components.Where(c => c != m_transform))
            {
                Component k = c.Copy();
                k.m_gameObject = g;
                g.m_components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.Clone(map).transform.parent = g.m_transform;
            }
            g.m_prefab = false;
            return g;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();
        private Transform m_parent;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// No parent rotates here, so the local rotation is the rotation.
        /// </summary>
        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                else
                {
                    GameObject.s_roots.Remove(gameObject);
                }
                m_parent = value;
                if (value != null)
                {
                    value.m_children.Add(this);
                }
                else if (!gameObject.m_prefab && !gameObject.m_destroyed)
                {
                    GameObject.s_roots.Add(gameObject);
                }
                GameObject.Refresh(gameObject);
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }
    }
}
