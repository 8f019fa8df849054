// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): plain objects in lists, driven by Engine's player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal virtual bool Dead { get { return destroyed; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.Dead; } // a destroyed object reads as null

        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destroy takes effect at once here, OnDisable and removal included, unlike Unity, which
        /// destroys the object after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Kill();
            else if (obj is Component c && !c.Dead)
            {
                if (c is Behaviour b && b.awake && b.enabled && c.gameObject.activeInHierarchy) Engine.Call(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true; // the root outlives scene loads
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy();
            copy.name = source.name + "(Clone)";
            // The copy is always active here, unlike Unity, where a clone keeps the active state
            // of its original.
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)]; // the copy's matching part
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Notify(value ? "OnEnable" : "OnDisable");
        }

        void Notify(string message) // to the awake, enabled behaviours of this object and its active children
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList()) if (b.awake && b.enabled) Engine.Call(b, message);
            foreach (Transform child in transform) if (child.gameObject.active) child.gameObject.Notify(message);
        }

        internal void Kill()
        {
            if (Dead) return;
            if (activeInHierarchy) Notify("OnDisable");
            foreach (Transform child in transform) child.gameObject.Kill();
            destroyed = true;
            transform.parent = null;
            Engine.objects.Remove(this);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            foreach (Component c in components.Skip(1))
            {
                // Fields are copied shallowly, so references to objects inside the original still
                // point there. Unity instead remaps them to the matching parts of the clone.
                Component part = (Component)c.Clone();
                part.gameObject = copy;
                if (part is Behaviour b) b.awake = b.started = false;
                copy.components.Add(part);
            }
            foreach (Transform child in transform) child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// Awake waits for the next Step here, unlike Unity, which calls it inside AddComponent
        /// when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }

        /// <summary>
        /// Only an exact name matches here, unlike Unity, where a name with slashes is a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool Dead { get { return destroyed || gameObject.Dead; } }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(b, methodName);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform) child.BroadcastMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        /// <summary>
        /// position, localPosition and rotation are independent fields here, so moving or
        /// reparenting does not change the others. In Unity, world values follow from the parent's.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Only direct children with the exact name match here, unlike Unity, which also accepts a
        /// path.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time }); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
