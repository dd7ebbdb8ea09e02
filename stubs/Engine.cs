// Stand-in for the Unity engine (UnityEngine): its objects, components and the loop that Unity runs.
// Awake and OnEnable run when an object first becomes active, OnEnable on each activation, Start once
// before the first Update, then Update, coroutines and LateUpdate once a frame at a fixed deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.mDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Register(this);
        }

        public Transform transform { get; }

        public int layer { get; set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            Components.Add(component);
            if (transform != null && activeInHierarchy && component is MonoBehaviour behaviour) Engine.Awaken(behaviour);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        // Calls the named method, private ones too, on each MonoBehaviour of this object; one that
        // returns IEnumerator is started as a coroutine on that behaviour.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Engine.FindMethod(behaviour.GetType(), methodName);
                if (method == null) continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                Type type = parameters.Length == 0 ? null : parameters[0].ParameterType;
                object[] args = type == null ? null : new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
                if (Engine.Call(behaviour, method, args) is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeInHierarchy) found = transform.GetChild(i).GetComponentInChildren<T>();
            }
            return found;
        }

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component
    {
        private readonly List<Transform> mChildren = new List<Transform>();
        private Vector3 mPosition;

        public Transform parent { get; private set; }

        // World position; moving a transform moves its children with it.
        public Vector3 position
        {
            get => mPosition;
            set
            {
                Vector3 delta = value - mPosition;
                mPosition = value;
                foreach (var child in mChildren) child.position += delta;
            }
        }

        /// <summary>
        /// Rotation and localScale are plain stored values in this stub, and changing them leaves
        /// child positions unchanged; in Unity, rotating or scaling a parent moves its children.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public int childCount => mChildren.Count;

        public Transform GetChild(int index) => mChildren[index];

        /// <summary>
        /// Reparenting here never calls Activate or Deactivate, so no OnEnable runs even when the
        /// move changes activeInHierarchy; Unity fires OnEnable or OnDisable in that case.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.mChildren.Remove(this);
            parent = newParent;
            newParent?.mChildren.Add(this);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.mChildren.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag in this stub: setting it calls neither OnEnable nor OnDisable, as Unity
        /// would.
        /// </summary>
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        private readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine to its first yield even on an inactive object; Unity logs an error
        /// there and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Run(new Coroutine(routine, null));

        public Coroutine StartCoroutine(string methodName)
        {
            return Run(new Coroutine((IEnumerator)Engine.Call(this, Engine.FindMethod(GetType(), methodName), null), methodName));
        }

        public void StopCoroutine(string methodName) => mCoroutines.RemoveAll(c => c.Name == methodName);

        public void StopAllCoroutines() => mCoroutines.Clear();

        private Coroutine Run(Coroutine coroutine)
        {
            mCoroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal void StepCoroutines()
        {
            foreach (var coroutine in mCoroutines.ToList())
            {
                if (mCoroutines.Contains(coroutine) && Time.frameCount >= coroutine.ResumeFrame && Time.time >= coroutine.ResumeTime) Step(coroutine);
            }
        }

        private void Step(Coroutine coroutine)
        {
            bool running;
            try
            {
                running = coroutine.Routine != null && coroutine.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
                running = false;
            }
            if (!running)
            {
                mCoroutines.Remove(coroutine);
                return;
            }
            coroutine.ResumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds changes the wait here. Any other yielded value, including a
            // Coroutine, resumes on the next frame, whereas Unity waits for a yielded Coroutine to
            // finish.
            coroutine.ResumeTime = coroutine.Routine.Current is WaitForSeconds wait ? Time.time + wait.Seconds : Time.time;
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator Routine;
        internal readonly string Name;
        internal int ResumeFrame;
        internal float ResumeTime;

        internal Coroutine(IEnumerator routine, string name)
        {
            Routine = routine;
            Name = name;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>
        /// Unlike Unity, creating an asset here calls neither Awake nor OnEnable on it.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = type.Name;
            return asset;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one thirtieth of a second in this stub; in Unity it follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime => 1.0f / 30.0f;

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// The stand-in's own loop: what Unity's player does between frames. One Frame() call runs one
    /// frame; Clear() destroys every object, as leaving a scene does.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> sObjects = new List<GameObject>();

        public static IReadOnlyList<GameObject> Objects => sObjects;

        internal static void Register(GameObject gameObject) => sObjects.Add(gameObject);

        /// <summary>
        /// A Unity scene unload runs OnDisable and OnDestroy; this only marks each object
        /// destroyed, so it then compares equal to null.
        /// </summary>
        public static void Clear()
        {
            foreach (var gameObject in sObjects)
            {
                gameObject.mDestroyed = true;
                gameObject.Components.ForEach(c => c.mDestroyed = true);
            }
            sObjects.Clear();
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = sObjects.SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled && !b.mStarted).ToList())
            {
                behaviour.mStarted = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours) if (behaviour.isActiveAndEnabled && behaviour.mStarted) Call(behaviour, "Update");
            // In this stub, a disabled behaviour's coroutines pause until it is enabled again;
            // Unity keeps them running while only the behaviour is disabled.
            foreach (var behaviour in behaviours) if (behaviour.isActiveAndEnabled) behaviour.StepCoroutines();
            foreach (var behaviour in behaviours) if (behaviour.isActiveAndEnabled && behaviour.mStarted) Call(behaviour, "LateUpdate");
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }

        internal static void Activate(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToList()) Awaken(behaviour);
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                if (child.activeSelf) Activate(child);
            }
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.mAwoken)
            {
                behaviour.mAwoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled) Call(behaviour, "OnEnable");
        }

        internal static void Deactivate(GameObject gameObject)
        {
            // Deactivation here only stops coroutines and never calls OnDisable, which Unity calls
            // on each enabled behaviour.
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>()) behaviour.StopAllCoroutines();
            for (int i = 0; i < gameObject.transform.childCount; i++) Deactivate(gameObject.transform.GetChild(i).gameObject);
        }

        // The method SendMessage calls: the first one of that name, private ones too, taking at most one value.
        public static MethodInfo FindMethod(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (method != null) return method;
            }
            return null;
        }

        private static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name);
            if (method != null) Call(behaviour, method, null);
        }

        // Like Unity, an exception in a script is logged and the loop goes on.
        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
    }
}
