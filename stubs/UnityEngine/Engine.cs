// Stand-in for the Unity engine, written for this project (not Unity's code): the frame loop that
// the host program (example/) drives on a game clock. Scenes are built by builders the host
// registers; each frame runs Start, 2D trigger contacts, Update, Invoke timers, coroutines, delayed
// Destroy and scene loads. Taps reach OnMouseDown/OnMouseUp through MouseDown/MouseUp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game loop that the host advances in FrameTime steps. The loop keeps the scene
    /// roots, Invoke timers, coroutines, pending destroys and trigger contacts as shared static
    /// state, and reaches scripts only by method name through MonoBehaviour.Call.
    /// </summary>
    public static class Engine
    {
        internal sealed class Timer
        {
            public Component owner;
            public float due;
            public string name;
            public Action act;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static GameObject pressed;
        static int frame;
        internal static bool building;

        /// <summary>The game clock advances in steps of this size.</summary>
        public const float FrameTime = 1f / 30f;

        public static string ActiveScene { get; private set; }

        public static void AddScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Takes a built object out of the scene so it serves only as a prefab to clone.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            go.isPrefab = true;
            return go;
        }

        /// <summary>Every object in the scene tree, active or not.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                {
                    stack.Push(go.transform.children[i].gameObject);
                }
            }
        }

        /// <summary>Destroys everything, kept objects too, and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList())
            {
                Kill(go);
            }
            roots.Clear();
            timers.Clear();
            coroutines.Clear();
            doomed.Clear();
            contacts.Clear();
            pendingScene = null;
            pressed = null;
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in roots.Where(g => !g.kept).ToList())
            {
                Kill(go);
            }
            building = true;
            int before = roots.Count;
            scenes[name]();
            building = false;
            ActiveScene = name;
            foreach (GameObject go in roots.Skip(before).ToList())
            {
                if (go.activeInHierarchy)
                {
                    Activate(go);
                }
            }
        }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            return pendingLoad = new AsyncOperation();
        }

        /// <summary>Runs frames of FrameTime until the given game time has passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            List<MonoBehaviour> scripts = Live().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                if (Alive(b) && b.enabled)
                {
                    b.started = true;
                    b.Call("Start", null);
                }
            }
            Triggers();
            foreach (MonoBehaviour b in scripts)
            {
                if (b.started && b.enabled && Alive(b))
                {
                    b.Call("Update", null);
                }
            }
            foreach (Timer t in timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (Alive(t.owner))
                {
                    t.act();
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Ready(c))
                {
                    Resume(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                doomed.Remove(d);
                if (d.obj is GameObject go)
                {
                    Kill(go);
                }
                else if (d.obj is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.owner.components.Remove(c);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                pendingLoad.isDone = true;
            }
            PlayerPrefs.Save();
        }

        /// <summary>A press on an object with an enabled collider: OnMouseDown now, OnMouseUp at MouseUp.</summary>
        public static bool MouseDown(GameObject go)
        {
            Collider2D col = go.GetComponent<Collider2D>();
            if (!go.activeInHierarchy || col == null || !col.enabled)
            {
                return false;
            }
            pressed = go;
            go.Message("OnMouseDown", null);
            return true;
        }

        public static void MouseUp()
        {
            GameObject go = pressed;
            pressed = null;
            if (go != null && go.activeInHierarchy)
            {
                go.Message("OnMouseUp", null);
            }
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>().ToList())
            {
                b.Call("OnApplicationPause", paused);
            }
        }

        static IEnumerable<Component> Live() => Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList());

        static bool Alive(Component c) => !c.destroyed && !c.owner.destroyed && c.owner.activeInHierarchy;

        internal static void AddTimer(Component owner, float delay, string name, Action act)
        {
            timers.Add(new Timer { owner = owner, due = Time.time + delay, name = name, act = act });
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                doomed.Add((obj, Time.time + t));
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            // Objects and their components are only flagged as destroyed, and no OnDestroy reaches
            // any script, unlike Unity, which sends OnDestroy to each script of a destroyed object
            // or component.
            foreach (GameObject g in Subtree(go))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }

        static IEnumerable<GameObject> Subtree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (building || was == go.activeInHierarchy)
            {
                return;
            }
            if (was)
            {
                Deactivate(go);
            }
            else
            {
                Activate(go);
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                (c as MonoBehaviour)?.Call("Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.owner.activeInHierarchy)
            {
                b.EngineEnable();
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (go.activeInHierarchy)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b && b.enabled && c.awake)
                {
                    b.EngineDisable();
                }
            }
            coroutines.ForEach(c => c.done |= c.owner.owner == go);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        /// <summary>Clones the whole tree with its components and their field values; references to
        /// objects inside the tree point at the clones, others stay.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { active = original.active, layer = original.layer };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = go.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localScale = child.localScale;
            }
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (to is Behaviour behaviour)
            {
                behaviour.enabled = ((Behaviour)from).enabled;
            }
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Scripts get only their public fields copied, and an array is the only
                    // collection rebuilt for the clone. Unity also copies private fields marked
                    // SerializeField and gives the clone its own copy of a serialized List,
                    // whereas here the clone shares the original's List object.
                    if (f.IsNotSerialized || !(engineType || f.IsPublic))
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    else if (value is Array array && !engineType)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            if (!Alive(owner))
            {
                Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (!Alive(c.owner))
            {
                c.done = true;
                return false;
            }
            switch (c.wait)
            {
                case WaitForSeconds w:
                    return frame > c.waitFrame && Time.time >= c.waitFrom + w.seconds - 1e-4f;
                case WaitUntil w:
                    return w.predicate();
                default:
                    return frame > c.waitFrame;
            }
        }

        /// <summary>Runs a coroutine on to its next yield; a yielded IEnumerator runs nested.</summary>
        static void Resume(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    // As in Unity, the exception is logged and this coroutine ends.
                    Debug.Log(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (y is WWW www)
                {
                    www.Finish();
                }
                c.wait = y;
                c.waitFrom = Time.time;
                c.waitFrame = frame;
                return;
            }
            c.done = true;
        }

        /// <summary>2D triggers: overlapping boxes where one side has a Rigidbody2D give
        /// OnTriggerStay2D to that side each frame, and OnTriggerExit2D once when they part.</summary>
        static void Triggers()
        {
            List<BoxCollider2D> boxes = Live().OfType<BoxCollider2D>().Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            // A pair is recorded only when its first collider has a Rigidbody2D, and only that
            // side's scripts get messages. Unity sends trigger messages to both objects, needs one
            // collider set as a trigger, and also sends OnTriggerEnter2D, which this stub never
            // sends.
            foreach (BoxCollider2D a in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null))
            {
                foreach (BoxCollider2D b in boxes)
                {
                    if (a != b && !Physics2D.Ignored(a.gameObject.layer, b.gameObject.layer) && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (Alive(a))
                {
                    a.gameObject.Message("OnTriggerExit2D", b);
                }
            }
            contacts.Clear();
            foreach (var (a, b) in now)
            {
                contacts.Add((a, b));
                if (Alive(a) && Alive(b))
                {
                    a.gameObject.Message("OnTriggerStay2D", b);
                }
            }
        }

        /// <summary>
        /// The boxes are compared axis-aligned from the transform centres, and eulerAngles is
        /// ignored, unlike Unity, which turns a BoxCollider2D with its object's rotation.
        /// </summary>
        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
        }
    }
}
