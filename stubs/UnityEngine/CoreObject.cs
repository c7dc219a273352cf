// Plain stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var r in Engine.RootObjects())
            { var c = r.activeInHierarchy ? r.GetComponentInChildren(typeof(T)) : null; if (c != null) return (T)(object)c; }
            return null;
        }

        static int s_NextId;
        internal bool m_Destroyed, m_Dying;
        internal readonly int m_Id = ++s_NextId;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
        public override int GetHashCode() => m_Id;

        static bool Dead(Object o) => o is null || o.m_Destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj) Engine.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Here a call on a child marks the child's whole root tree to survive scene loads;
            // Unity acts only on root GameObjects and warns for others.
            if (go) go.transform.root.gameObject.m_Scene = Engine.DontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_InScene;
        internal string m_Scene;
        Transform m_Transform;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_InScene = inScene;
            m_Transform = new Transform();
            Attach(m_Transform);
            if (inScene) Engine.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string becomes a tag here, with null turning into Untagged; Unity throws when the
        /// tag is not defined in its tag manager.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public int layer { get; set; }
        public bool CompareTag(string t) => m_Tag == t;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (m_InScene && was != activeInHierarchy) Engine.HierarchyActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(m_Transform)) return m_Transform;
                var nt = (Transform)Activator.CreateInstance(type, true);
                nt.TakeOver(m_Transform);
                m_Components[m_Components.IndexOf(m_Transform)] = nt;
                nt.m_GameObject = this;
                m_Transform.m_Destroyed = true;
                m_Transform = nt;
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_InScene) Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform ch in m_Transform.Children.ToArray())
                foreach (var g in ch.gameObject.Subtree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) =>
            Subtree(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        /// <summary>
        /// Inactive parents are searched here too; Unity's GetComponentInParent without
        /// includeInactive returns components only on active GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.parent)
            { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains('/'))
            {
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string first = i < 0 ? path : path.Substring(0, i);
                foreach (var r in Engine.RootObjects().Where(r => r.activeInHierarchy && r.name == first))
                {
                    var t = i < 0 ? r.transform : r.transform.Find(path.Substring(i + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject?.name; set { if (m_GameObject != null) m_GameObject.name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void SendMessageUpwards(string method, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    var m = c.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (m != null) { m.Invoke(c, null); received = true; }
                }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (m_GameObject != null && m_GameObject.m_InScene) Engine.EnabledChanged(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_Running;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.Routine == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }
}
