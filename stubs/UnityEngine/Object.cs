// Stand-in of Unity's core object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): plain C#, no engine. Player runs the life cycle and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Player.destroyQueue.Add(obj);
        }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        /// <summary>Copies the tree and its components; references inside the tree point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(map);
            copy.name = original.name + "(Clone)";
            // Unlike Unity, only fields that directly hold an Object are remapped. References held
            // inside lists or arrays keep pointing at the original tree.
            foreach (MonoBehaviour c in map.Values.OfType<MonoBehaviour>()) c.Remap(map);
            if (parent == null) copy.transform.localPosition = original.transform.position;
            copy.transform.Attach(parent);
            return copy;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] types)
            : this(name, types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
        {
            Player.roots.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        GameObject(string name, Transform t)
        {
            this.name = name;
            if (t == null) return;
            t.gameObject = this;
            components.Add(t);
            transform = t;
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && !destroyed
            && (transform.parent is null ? Player.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Wake();
            if (was && !activeInHierarchy) Sleep();
        }

        internal void Wake()
        {
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        internal void Sleep()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && b.enabled && c.awoken) Player.Send(c, "OnDisable");
                Player.coroutines.RemoveAll(co => co.owner == c);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Sleep();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Wake(c);
            return c;
        }

        /// <summary>Awake once, then OnEnable where the component is enabled.</summary>
        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Player.Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled) Player.Send(c, "OnEnable");
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        /// <summary>Self first, then the children depth first, active or not.</summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's version skips inactive objects unless asked to include them. This one
            // searches inactive children as well.
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent is null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var go = new GameObject(name, (Transform)null) { activeSelf = activeSelf };
            map[this] = go;
            foreach (Component c in components)
            {
                Component n = c.CloneTo(go);
                go.components.Add(n);
                map[c] = n;
                if (n is Transform t) go.transform = t;
            }
            foreach (Transform child in transform.children)
            {
                GameObject cc = child.gameObject.Copy(map);
                cc.transform.parent_ = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component CloneTo(GameObject go)
        {
            // MemberwiseClone leaves lists and other reference-type fields shared between the
            // original and the copy. Unity's Instantiate gives serialized collections their own
            // copies.
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awoken = c.started = false;
            return c;
        }

        /// <summary>What a person sees of this component, for Player's show; null for nothing.</summary>
        internal virtual string Describe() => null;
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;

        public bool enabled
        {
            get => enabled_;
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (awoken && gameObject.activeInHierarchy) Player.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resume;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Player.Schedule(this, time, () => Player.Send(this, methodName));

        public void CancelInvoke() => Player.invokes.RemoveAll(i => i.owner == this);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(Player.Call(this, methodName) as IEnumerator);

        public Coroutine StartCoroutine(IEnumerator routine) => routine == null ? null : Player.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Player.coroutines.RemoveAll(c => c.owner == this);

        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
        }
    }

    /// <summary>World position is the parent's position plus localPosition; no parent scale or rotation.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parent_;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent_ is null ? localPosition : parent_.position + localPosition;
            set => localPosition = parent_ is null ? value : value - parent_.position;
        }

        /// <summary>
        /// This property is write-only here, unlike Unity's, which can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => rotation = Quaternion.Euler(value); }
        public Transform parent { get => parent_; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Attach(newParent);
            if (worldPositionStays) position = world;
        }

        internal void Attach(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parent_ is null) Player.roots.Remove(gameObject);
            else parent_.children.Remove(this);
            parent_ = newParent;
            if (newParent is null) Player.roots.Add(gameObject);
            else newParent.children.Add(this);
            bool now = gameObject.activeInHierarchy;
            if (!was && now) gameObject.Wake();
            if (was && !now) gameObject.Sleep();
        }

        internal override Component CloneTo(GameObject go)
        {
            var t = (Transform)base.CloneTo(go);
            t.parent_ = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here anchoredPosition is simply the x and y of localPosition. In Unity it is measured
        /// from the anchor reference point, so the two can differ once anchors are set.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        internal override string Describe() => localPosition.x == 0 && localPosition.y == 0 ? null : "at " + anchoredPosition;
    }
}
