// Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour, coroutines, Time and Debug, plus the frame loop (Engine)
// that a host drives. Only what the game's scripts, its scene and the example host call. Lifecycle
// messages are found by name, as Unity finds them; an exception thrown from one is written to
// stderr and counted, and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// This stub returns the bare name, while Unity's ToString also adds the object's type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// This stub can only instantiate a GameObject, and Engine.Clone throws
        /// NotSupportedException for anything else. Unity can also instantiate a component: it
        /// copies that component's whole GameObject and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when the tag being set is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour behaviour && Engine.building == 0 && activeInHierarchy) Engine.Awaken(behaviour);
            return component;
        }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found, includeInactive);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public enum Space { World, Self }

    /// <summary>World position is the parent's position plus localPosition: parents add no rotation or scale.</summary>
    public sealed class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.ActivationChanged(gameObject, was);
        }

        /// <summary>
        /// This stub matches only direct children by exact name. Unity's Transform.Find also takes
        /// a slash-separated path such as "Arm/Hand" and goes down one level for each segment.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : rotation * translation;
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour) Engine.EnabledChanged(behaviour);
            }
        }

        public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string method, double next, float rate)> invokes = new List<(string, double, float)>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.now + time, repeatRate));
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal double resumeAt;
        internal int lastFrame;
        internal bool done;
        internal Coroutine(MonoBehaviour owner) { this.owner = owner; }
    }

    public static class Time
    {
        internal static double now;
        internal static float frameDelta;
        internal static bool inFixedUpdate;
        /// <summary>
        /// This stub gives the frame's time even inside FixedUpdate. Unity returns Time.fixedTime
        /// there instead, the time of the current fixed step, which can trail the frame time by up
        /// to one fixed step.
        /// </summary>
        public static float time => (float)now;
        public static float deltaTime => inFixedUpdate ? fixedDeltaTime : frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The player loop of the stand-in. A host loads a scene (SceneManager.LoadScene, then Step) and
    /// runs frames at 60 a second: Start, FixedUpdate every 0.02 s of scaled time, Update,
    /// coroutines, InvokeRepeating, tweens, then Destroy and scene loads at the end of the frame.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static int building;
        internal static int pendingScene = -1;
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double fixedAccumulator;

        /// <summary>Exceptions (and engine errors) caught since the last Reset.</summary>
        public static int ExceptionCount { get; private set; }

        /// <summary>Every live GameObject, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        public static void ReportException(Exception e)
        {
            ExceptionCount++;
            Console.Error.WriteLine(e);
        }

        /// <summary>Forgets every object and all time, input, tween and resource state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            pendingScene = -1;
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            fixedAccumulator = 0;
            ExceptionCount = 0;
            Input.Reset();
            Resources.Clear();
            DG.Tweening.DOTween.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Input.BeginFrame();
            Time.frameCount++;
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.now += Time.frameDelta;
            RunStarts();
            fixedAccumulator += Time.frameDelta;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedUpdate = true;
                ForEachActive(m => Call(m, "FixedUpdate"));
                Time.inFixedUpdate = false;
                RunStarts();
            }
            ForEachActive(m => Call(m, "Update"));
            ForEachActive(m =>
            {
                foreach (Coroutine co in m.coroutines.ToArray())
                    if (!co.done && co.lastFrame != Time.frameCount && Ready(co)) Advance(co);
            });
            foreach (MonoBehaviour m in behaviours.ToArray())
            {
                for (int i = 0; i < m.invokes.Count && !m.destroyed; i++)
                {
                    while (i < m.invokes.Count && Time.now >= m.invokes[i].next - 1e-6)
                    {
                        m.invokes[i] = (m.invokes[i].method, m.invokes[i].next + Math.Max(m.invokes[i].rate, FrameTime), m.invokes[i].rate);
                        Call(m, m.invokes[i].method);
                    }
                }
            }
            DG.Tweening.DOTween.Update(Time.frameDelta);
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Delivers a message (a contact, as physics would) to every script on the object.</summary>
        public static void SendMessage(GameObject target, string method, object argument)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToArray()) Call(m, method, argument);
        }

        static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            Resources.Clear();
            building++;
            try { SceneManager.scenes[index](); }
            finally { building--; }
            // As in a scene load: every object is built and wired before the first Awake.
            MonoBehaviour[] loaded = behaviours.Where(m => m.go.activeInHierarchy).ToArray();
            foreach (MonoBehaviour m in loaded) if (!m.awoken && m.go.activeInHierarchy) { m.awoken = true; Call(m, "Awake"); }
            foreach (MonoBehaviour m in loaded) if (!m.destroyed && m.isEnabled && !m.onEnabled && m.go.activeInHierarchy) { m.onEnabled = true; Call(m, "OnEnable"); }
            // Start runs before anything of the new scene is shown.
            RunStarts();
        }

        static void ForEachActive(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour m in behaviours.ToArray()) if (!m.destroyed && m.isActiveAndEnabled) action(m);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                MonoBehaviour[] waiting = behaviours.Where(m => !m.started && m.isActiveAndEnabled).ToArray();
                if (waiting.Length == 0) return;
                foreach (MonoBehaviour m in waiting) if (!m.started && !m.destroyed && m.isActiveAndEnabled) { m.started = true; Call(m, "Start"); }
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(mi => mi.Name == name);
            return methods[(type, name)] = found;
        }

        static void Call(MonoBehaviour m, string name, object argument = null)
        {
            MethodInfo method = FindMethod(m.GetType(), name);
            if (method == null) return;
            try { method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { ReportException(e.InnerException); }
        }

        internal static void Awaken(MonoBehaviour m)
        {
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.isEnabled && !m.onEnabled && !m.destroyed && m.go.activeInHierarchy) { m.onEnabled = true; Call(m, "OnEnable"); }
        }

        internal static void EnabledChanged(MonoBehaviour m)
        {
            if (building > 0 || m.destroyed || !m.go.activeInHierarchy) return;
            if (m.isEnabled) Awaken(m);
            else if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (building > 0 || go.destroyed || wasActive == go.activeInHierarchy) return;
            if (wasActive) Deactivate(go);
            else
                foreach (GameObject o in Subtree(go, o => o.activeSelf).ToArray())
                    foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToArray())
                        if (o.activeInHierarchy && !m.destroyed) Awaken(m);
        }

        static IEnumerable<GameObject> Subtree(GameObject go, Func<GameObject, bool> descend)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (descend(child.gameObject))
                    foreach (GameObject o in Subtree(child.gameObject, descend)) yield return o;
        }

        static void Deactivate(GameObject go)
        {
            foreach (GameObject o in Subtree(go, o => o.activeSelf).ToArray())
                foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    StopCoroutines(m);
                    if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                }
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject d in Subtree(go, _ => true).ToArray())
                {
                    d.destroyed = true;
                    objects.Remove(d);
                    foreach (Component c in d.components) { c.destroyed = true; if (c is MonoBehaviour m) { StopCoroutines(m); behaviours.Remove(m); } }
                }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    StopCoroutines(m);
                    if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                    behaviours.Remove(m);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
        {
            if (!m.go.activeInHierarchy)
            {
                ReportException(new InvalidOperationException($"Coroutine couldn't be started because the game object '{m.name}' is inactive!"));
                return null;
            }
            var co = new Coroutine(m);
            co.stack.Push(routine);
            m.coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void StopCoroutines(MonoBehaviour m)
        {
            m.coroutines.ForEach(co => co.done = true);
            m.coroutines.Clear();
        }

        static bool Ready(Coroutine co)
        {
            try
            {
                return co.waitingOn switch
                {
                    WaitForSeconds _ => Time.now >= co.resumeAt - 1e-6,
                    CustomYieldInstruction wait => !wait.keepWaiting,
                    Coroutine other => other.done,
                    _ => true,
                };
            }
            catch (Exception e)
            {
                ReportException(e);
                co.done = true;
                co.owner.coroutines.Remove(co);
                return false;
            }
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { ReportException(e); break; }
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = top.Current;
                if (top.Current is WaitForSeconds wait) co.resumeAt = Time.now + wait.seconds;
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        /// <summary>
        /// Copies a GameObject tree with its components and their serialized field values; references
        /// that lead inside the copied tree point at the copy.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!(original is GameObject source)) throw new NotSupportedException("Instantiate takes a GameObject here");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CloneObjects(source, map);
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { building--; }
            if (building == 0 && copy.activeInHierarchy) ActivationChanged(copy, false);
            return copy;
        }

        static GameObject CloneObjects(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneObjects(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            if (source is Transform t)
            {
                var copy = (Transform)target;
                copy.localPosition = t.localPosition;
                copy.localScale = t.localScale;
                copy.rotation = t.rotation;
                return;
            }
            if (source is Behaviour b) ((Behaviour)target).isEnabled = b.isEnabled;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                // The engine's own components keep all their state; a script keeps what Unity serializes.
                bool engineType = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // In this stub, a field that holds an instance of a plain [Serializable] class
                    // is skipped by the reference-type check below, so the copy keeps whatever its
                    // constructor set; Unity copies such values into the clone. Arrays and lists
                    // are copied shallowly here, so their elements that are neither Objects nor
                    // value types stay shared with the original, while Unity gives the clone its
                    // own copies.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engineType || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object value = f.GetValue(source);
                    if (value is Object o) value = map.TryGetValue(o, out object mapped) ? mapped : o;
                    else if (value is Array array)
                    {
                        var items = (Array)array.Clone();
                        for (int i = 0; i < items.Length; i++) if (items.GetValue(i) is Object item && map.TryGetValue(item, out object m)) items.SetValue(m, i);
                        value = items;
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var items = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list) items.Add(item is Object io && map.TryGetValue(io, out object m) ? m : item);
                        value = items;
                    }
                    else if (value != null && !value.GetType().IsValueType && !(value is string)) continue;
                    f.SetValue(target, value);
                }
            }
        }
    }
}
