// A plain stand-in for the Unity engine, written from the calls in src/: objects, components and
// the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // A destroyed object, and a component that no object holds (made with new), count as null.
        static bool Dead(Object o)
        {
            return o is null || o.destroyed || (o is Component c && c.gameObject is null);
        }

        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !Dead(o); }

        public static T Instantiate<T>(T original) where T : Object
        {
            // The original is cast to GameObject, so passing a component throws here, while Unity
            // clones that component's whole object and returns the copy's component.
            return (T)(Object)Host.Clone((GameObject)(Object)original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone((GameObject)original, position, rotation);
        }

        /// <summary>
        /// Destroys a GameObject, the only kind src/ destroys, at the end of the frame; until then it
        /// still answers.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored, while Unity removes it from its object.
            if (obj is GameObject go && go) Host.pending.Add(go);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) return c;
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        /// <summary>A RectTransform among the types makes a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (var t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Host.Awaken(this);
            if (was && !activeInHierarchy) Host.EndCoroutinesOfInactive();
        }

        internal Component Add(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (typeof(Component).IsAssignableFrom(r.type) && GetComponent(r.type) is null) AddComponent(r.type);
            var c = Add((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy) Host.Awaken(c);
            return c;
        }

        Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>This object, then its children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, while Unity's overload without includeInactive
            // skips them.
            var found = GetComponent<T>();
            return found == null && transform.parent is object ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        public void SendMessage(string methodName)
        {
            if (!Host.SendToAll(this, methodName)) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName) { Host.StartCoroutine(this, methodName, null); }
        public void StartCoroutine(string methodName, object value) { Host.StartCoroutine(this, methodName, value); }

        public void StopCoroutine(string methodName)
        {
            foreach (var r in Host.coroutines)
                if (r.owner == this && r.name == methodName) r.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var r in Host.coroutines)
                if (r.owner == this) r.done = true;
        }
    }

    /// <summary>Children move with their parent; rotation and scale are each object's own.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        Vector3 _position;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent is object) _parent.children.Remove(this);
                _parent = value;
                if (value is object) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return _position; }
            set
            {
                var moved = value - _position;
                _position = value;
                foreach (var child in children) child.position += moved;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation.eulerAngles = value; }
        }

        /// <summary>
        /// The angles are added to the stored Euler angles, which matches Unity's local-space
        /// Rotate only when a single axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform { }
}
