// Stand-in for the Unity engine (UnityEngine, Unity 5 API): objects, components, transforms and the
// scripts' lifecycle, with only the members that the game's scripts call. EngineHost is not engine
// API: it is what the host program uses to run frames and load levels. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference gives false here; Unity also gives false for an object that has
        /// been destroyed.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }

        // Copies the object with copies of its components, as a new object of the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only the root's components are copied here, each by a shallow member copy, and child
            // objects are not; Unity's Instantiate copies the whole hierarchy.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                copy.Attach(c.Copy());
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        /// <summary>
        /// Setting enabled here sends neither OnEnable nor OnDisable; in Unity, setting it on a
        /// MonoBehaviour of an active object sends them.
        /// </summary>
        public virtual bool enabled { get; set; } = true;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.StartRoutine(this, routine);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.awoken = c.started = false;
            components.Add(c);
            EngineHost.components.Add(c);
            if (activeInHierarchy)
            {
                EngineHost.Wake(c);
            }
        }

        // Sends OnEnable (after a first Awake) or OnDisable to every object whose activeInHierarchy changes.
        public void SetActive(bool value)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(tree);
            List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
            activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == before[i])
                {
                    continue;
                }
                foreach (Component c in tree[i].components.ToArray())
                {
                    if (before[i])
                    {
                        EngineHost.Sleep(c);
                    }
                    else
                    {
                        EngineHost.Wake(c);
                    }
                }
            }
        }

        void Collect(List<GameObject> tree)
        {
            tree.Add(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(tree);
            }
        }

        public static GameObject Find(string name)
        {
            // The name is matched whole; Unity's Find also takes a path through parents separated
            // by "/".
            return EngineHost.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return EngineHost.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    // Position and rotation relative to the parent; scale is left out.
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the world position and rotation, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The host's side of the engine: the buttons and axes it holds, one frame at a time, the level
    // load and quit that the scripts ask for, the mixer snapshot in force, and clearing the scene.
    public static class EngineHost
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        static int frame;
        internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

        public static HashSet<string> Buttons = new HashSet<string>();
        public static Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static string LevelRequested;
        public static bool QuitRequested;
        public static Audio.AudioMixerSnapshot Snapshot;

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            heldBefore = held;
            held = new HashSet<string>(Buttons);
            foreach (AudioSource source in components.OfType<AudioSource>().Where(a => a.gameObject.activeInHierarchy))
            {
                source.Advance(deltaTime);
            }
            List<MonoBehaviour> live = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started && Running(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            Triggers();
            foreach (MonoBehaviour b in live.Where(b => b.started && Running(b)))
            {
                Call(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.frame < frame && Time.time >= r.until - 0.0001f && routines.Contains(r) && !Step(r))
                {
                    routines.Remove(r);
                }
            }
        }

        public static void Clear()
        {
            // Objects are dropped without OnDisable or OnDestroy, which Unity sends when a scene
            // load destroys them.
            objects.Clear();
            components.Clear();
            routines.Clear();
            touching.Clear();
            LevelRequested = null;
            QuitRequested = false;
        }

        static bool Running(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Call(Component c, string method, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
            {
                m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(c.GetType(), method)] = m;
            }
            // An exception thrown by a script message reaches the caller and ends the program;
            // Unity logs it and goes on with the next script.
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c.enabled)
            {
                Call(c, "OnEnable");
            }
        }

        internal static void Sleep(Component c)
        {
            if (c.enabled)
            {
                Call(c, "OnDisable");
            }
            routines.RemoveAll(r => r.owner == c);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Step(r))
            {
                routines.Add(r);
            }
        }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                return false;
            }
            r.frame = frame;
            r.until = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        // Sends OnTriggerEnter to both sides of each pair of spheres that overlap now and did not before.
        static void Triggers()
        {
            // Any two enabled spheres trigger here, with neither marked as a trigger and no
            // Rigidbody, and only OnTriggerEnter is sent, with no OnTriggerStay or OnTriggerExit;
            // Unity sends these messages only when one collider is a trigger and a Rigidbody is
            // involved.
            List<SphereCollider> live = components.OfType<SphereCollider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if ((live[i].Center - live[j].Center).magnitude < live[i].radius + live[j].radius)
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            List<(Collider, Collider)> entered = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }

        static void Send(GameObject target, Collider other)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(b, "OnTriggerEnter", other);
            }
        }

        internal static void Forget(Collider c)
        {
            touching.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
        }
    }
}
