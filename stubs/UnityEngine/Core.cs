// Stand-in for the Unity engine: objects, components, behaviours and the frame loop that runs them.
// Not Unity itself; only the members that the game's scripts and the start (example/) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied: Unity also takes a component, clones its whole
            // object and returns the copy's component, but here the cast gives null and the call
            // throws.
            return (original as GameObject).Copy(null) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            (copy as GameObject).transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once, while Unity waits until after the current
            // frame's updates.
            if (obj is GameObject go)
            {
                Scene.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            // Inactive objects are searched too, while Unity's FindObjectOfType skips them.
            return Scene.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Scene.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity would also send OnEnable or OnDisable to the scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Components on inactive objects are found too, while Unity's default search returns them
        /// only from active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        // Instantiate: a new object with copies of the components (field by field) and children.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components)
            {
                Component clone = (Component)c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b)
                    b.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Copy(copy.transform);
            foreach (MonoBehaviour b in copy.components.OfType<MonoBehaviour>())
                b.Call("Awake");
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // The local position is kept, so the object shifts with its new parent; Unity's setter
            // keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parent's offset is added, so its rotation and scale do not turn or stretch
            // the child as they would in Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        // Moves along the object's own axes, turned by its z angle.
        public void Translate(Vector3 translation)
        {
            position += Quaternion.AngleAxis(eulerAngles.z, Vector3.forward) * translation;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        // Calls a message (Awake, Start, Update, OnDrawGizmos or an Invoke target) if the script has it.
        internal object Call(string method)
        {
            if (!messages.TryGetValue((GetType(), method), out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(GetType(), method)] = m;
            }
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Scene.Run(new Scene.Routine { owner = this, body = routine });
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        private IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    /// <summary>
    /// The host's side: the objects of the open scene and the frame loop that Unity would run.
    /// </summary>
    public static class Scene
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        private static List<Routine> routines = new List<Routine>();

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            PlayerPrefs.DeleteAll();
            Gizmos.lines.Clear();
            Input.Reset();
            Time.time = 0f;
            Time.timeScale = 1f;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        // Takes an object and its children out of the scene: a prefab that Instantiate copies.
        public static void Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        // One frame: Start of new behaviours, Update of active ones, then coroutines and Invokes.
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            List<Routine> waiting = routines.ToList();
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                if (b.Call("Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b))
                    b.Call("Update");
            }
            foreach (Routine r in waiting)
            {
                object wait = r.body.Current;
                // A coroutine stops here only when its object is destroyed; Unity also stops it
                // when the object is deactivated.
                if (r.owner.gameObject.destroyed)
                    routines.Remove(r);
                else if (!(wait is WaitForSeconds) || Time.time >= r.resumeAt)
                {
                    // Frames here run faster than the network: a request ends within its frame.
                    (wait as WWW)?.Wait();
                    routines.Remove(r);
                    Run(r);
                }
            }
            Input.EndFrame();
        }

        internal static void Run(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            if (r.body.Current is WaitForSeconds w)
                r.resumeAt = Time.time + w.seconds;
            routines.Add(r);
        }

        public static void DrawGizmos()
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                b.Call("OnDrawGizmos");
        }
    }
}
