// Stand-in for Unity's engine objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): plain objects whose life-cycle messages Host sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum FindObjectsSortMode { None }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Alive => !destroyed;

        // As in Unity, a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (!(a is not null && a.Alive) && !(b is not null && b.Alive));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object =>
            Instantiate(original, GameObjectOf(original).transform.position, GameObjectOf(original).transform.rotation);

        /// <summary>
        /// Copies the object and its components; references to the original's own object and
        /// components, in fields, lists and event listeners, point at the copy's.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = GameObjectOf(original);
            var copy = new GameObject(source.name + "(Clone)") { layer = source.layer, tag = source.tag };
            copy.SetActive(false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only this object's own components are copied, and the copy takes the original's
            // parent. Unity's Instantiate also clones child objects, and without a parent argument
            // it leaves the clone with no parent.
            copy.transform.parent = source.transform.parent;
            var map = new Dictionary<object, object> { [source] = copy, [source.transform] = copy.transform };
            foreach (var component in source.components.Skip(1))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (var component in source.components.Skip(1))
            {
                if (component is Behaviour behaviour) ((Behaviour)map[component]).enabled = behaviour.enabled;
                for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                {
                    // Every instance field declared below MonoBehaviour, Behaviour or Component is
                    // copied, private and non-serialized ones included. Unity's Instantiate copies
                    // only serialized fields.
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(map[component], Remap(field.GetValue(component), map));
                    }
                }
            }
            // The clone always ends up active here, even when the original is inactive. Unity's
            // clone keeps the original's activeSelf.
            copy.SetActive(true);
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
            if (value is UnityEvent unityEvent)
            {
                var copy = new UnityEvent();
                foreach (var call in unityEvent.listeners)
                {
                    copy.AddListener(call.Target != null && map.TryGetValue(call.Target, out var target)
                        ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method)
                        : call);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => GameObjectOf(target).kept = true;

        public static Object[] FindObjectsByType(Type type, FindObjectsSortMode sortMode) =>
            Host.Active().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && !Host.loading) Host.Awaken(component);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Host.loading) return;
            foreach (var component in components.ToList())
            {
                if (value) Host.Awaken(component);
                else if (component is Behaviour { awoken: true, enabled: true }) Host.Send(component, "OnDisable");
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList()) Host.Send(component, methodName, value);
        }

        public static GameObject Find(string name) => Host.Active().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => !destroyed && gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeSelf) Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this);
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get; set; }

        /// <summary>
        /// Local position is only the offset from the parent's position and ignores its rotation
        /// and scale. Position is stored on its own, so moving a parent does not move its children.
        /// In Unity both follow the parent's transform.
        /// </summary>
        public Vector3 localPosition
        {
            get => parent ? position - parent.position : position;
            set => position = parent ? parent.position + value : value;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Returns a plain new instance with no Awake or OnEnable, which Unity's CreateInstance
        /// sends.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
