// Stand-in for the Unity engine, written for this project (not Unity's code): the object model the
// game's scripts use. Objects, components, the transform tree, messages by name, Instantiate and
// Destroy. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene objects that Engine walks. A GameObject owns its component list and
    /// transform, changes to activation or to enabled call back into Engine, and script methods are
    /// found by name and cached per type.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here, so passing a component fails at this cast,
            // unlike Unity, which clones the component's whole object and returns the matching
            // component.
            GameObject go = (GameObject)(Object)original;
            return (T)(Object)Engine.Clone(go, go.transform.position);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored and the clone keeps the original's angles, unlike
            // Unity, which gives the clone the rotation passed in.
            return (T)(Object)Engine.Clone((GameObject)(Object)original, position);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, isPrefab;
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !isPrefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            // While a scene builder runs, Awake and OnEnable are held back until LoadScene
            // activates the new roots. Unity calls Awake at once from AddComponent.
            if (activeInHierarchy && !Engine.building)
            {
                Engine.Wake(c);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        /// <summary>Calls the named method on every script of this object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Message(methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        internal bool Message(string methodName, object value)
        {
            bool found = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                found |= b.Call(methodName, value);
            }
            return found;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awake;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() where T : class => owner.GetComponent<T>();

        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (awake && owner.activeInHierarchy)
                {
                    if (value)
                    {
                        EngineEnable();
                    }
                    else
                    {
                        EngineDisable();
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitFrom;
        internal int waitFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Engine.AddTimer(this, time, methodName, () => Call(methodName, null));

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName);

        /// <summary>
        /// Only OnEnable is sent, because EngineDisable is not overridden, so scripts never get
        /// OnDisable, unlike Unity, which calls it when a script is disabled or its object
        /// deactivated.
        /// </summary>
        internal override void EngineEnable() => Call("OnEnable", null);

        /// <summary>Calls a method of this script by name, private ones too, as the engine's messages
        /// do; a method returning IEnumerator is started as a coroutine.</summary>
        internal bool Call(string methodName, object value)
        {
            MethodInfo m = Find(GetType(), methodName);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            if (ps.Length == 1 && args[0] != null && ps[0].ParameterType == typeof(float))
            {
                args[0] = Convert.ToSingle(args[0]);
            }
            object result;
            try
            {
                result = m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the game goes on.
                Debug.Log(e.InnerException);
                return true;
            }
            if (result is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
            return true;
        }

        static MethodInfo Find(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == methodName && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                }
                methods[(type, methodName)] = m;
            }
            return m;
        }
    }

    /// <summary>Position and scale in a tree; rotation is kept as angles only. A child's position
    /// follows its parent's position and scale.</summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale);
        }

        /// <summary>Setting the parent keeps the world position and scale, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Vector3 worldScale = lossyScale;
                bool was = gameObject.activeInHierarchy;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Engine.roots.Remove(gameObject);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Engine.roots.Add(gameObject);
                }
                position = worldPosition;
                localScale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
                Engine.ActivationChanged(gameObject, was);
            }
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }
}
