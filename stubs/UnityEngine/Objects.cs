// Stand-in for the Unity engine's object model: game objects, components, transforms, script
// messages and coroutines. It renders nothing; Engine is what the host calls to play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) => o is null || (o is Component c ? c.gameObject.destroyed : o.destroyed);
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var clone = Engine.Clone(original, parent);
            clone.name = original.name + "(Clone)";
            Engine.Enable(clone);
            return clone;
        }
        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed here, and at once; a component passed in is ignored.
            // Unity removes that component, and it carries out Destroy after the current Update
            // loop rather than during the call.
            if (obj is not GameObject go) return;
            go.transform.SetParent(null);
            Engine.Remove(go, true);
        }
        /// <summary>
        /// Passing a component here throws an InvalidCastException from the cast; Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Component =>
            Engine.live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every transform can be read as a RectTransform, UI or not.
            transform = AddComponent<RectTransform>();
            Engine.live.Add(this);
        }
        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also takes a path through the
        /// hierarchy separated by '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => Engine.live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating sends no message here, while Unity sends OnDisable to the object's
            // scripts.
            if (value) Engine.Enable(this);
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            // No message is sent here; Unity runs Awake and OnEnable at once for a script added to
            // an active GameObject.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component CloneTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    /// <summary>World values only: a child's position does not follow its parent's.</summary>
    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 1e-5f) rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    }

    public class RectTransform : Transform { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal bool stopped;
        internal int resumeFrame;
        internal float resumeTime;

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds until Time.time has passed it.</summary>
        internal void Step(MonoBehaviour owner)
        {
            if (!routine.MoveNext()) { stopped = true; owner.routines.Remove(this); return; }
            resumeFrame = Engine.frame + 1;
            resumeTime = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    /// <summary>Messages (Awake, OnEnable, Start, Update, FixedUpdate, OnTriggerEnter, OnApplicationFocus)
    /// are found by name, as Unity does, and sent only while the object is active.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
        }
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            Begin((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null), methodName);
        Coroutine Begin(IEnumerator routine, string name)
        {
            var c = new Coroutine { routine = routine, name = name };
            routines.Add(c);
            c.Step(this);
            return c;
        }
        public void StopCoroutine(string methodName) => Stop(c => c.name == methodName);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Func<Coroutine, bool> which)
        {
            foreach (var c in routines.Where(which).ToList()) { c.stopped = true; routines.Remove(c); }
        }
        internal void Resume()
        {
            foreach (var c in routines.ToList())
                if (!c.stopped && Engine.frame >= c.resumeFrame && Time.time >= c.resumeTime) c.Step(this);
        }
    }

    /// <summary>The host's entry points: scenes, frames, touches, keys, focus and triggers.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool building;
        internal static int frame;
        static float fixedTime;
        public const float FixedStep = 0.02f;
        public static bool QuitRequested { get; internal set; }

        /// <summary>A fresh engine: no objects, time 0, no input, PlayerPrefs read anew from the file.</summary>
        public static void Reset(string prefsPath)
        {
            live.Clear(); loads.Clear(); scenes.Clear();
            frame = 0; fixedTime = 0; Time.time = 0; Time.deltaTime = 0;
            Input.touches.Clear(); Input.key = null;
            QuitRequested = false;
            PlayerPrefs.Open(prefsPath);
        }
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>The old scene's objects go, but those kept by DontDestroyOnLoad; the new one is built, then woken.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in live.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
            int first = live.Count;
            building = true;
            scenes[name]();
            building = false;
            foreach (var g in live.Skip(first).ToList()) Wake(g);
        }
        /// <summary>Takes a prefab out of the running scene, as an asset that Instantiate copies.</summary>
        public static void Prefab(GameObject go) => Remove(go, false);

        internal static void Remove(GameObject go, bool destroy)
        {
            go.destroyed |= destroy;
            live.Remove(go);
            foreach (var child in go.transform.children) Remove(child.gameObject, destroy);
        }
        /// <summary>The copy of a prefab's root is placed by its parent, as Instantiate(original, parent) does;
        /// below it, positions are copied as they are.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, bool root = true)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.transform.SetParent(parent);
            var place = root && parent != null ? parent : null;
            clone.transform.position = place == null ? original.transform.position : place.position + place.rotation * original.transform.position;
            clone.transform.rotation = place == null ? original.transform.rotation : place.rotation * original.transform.rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => c is not Transform))
            {
                var copy = c.CloneTo(clone);
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.routines = new List<Coroutine>(); }
                clone.components.Add(copy);
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, clone.transform, false);
            if (!original.activeSelf) clone.SetActive(false);
            return clone;
        }
        internal static void Enable(GameObject go)
        {
            if (building || !live.Contains(go) || !go.activeInHierarchy) return;
            Wake(go);
            foreach (var child in go.transform.children) Enable(child.gameObject);
        }
        static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken) { mb.awoken = true; mb.Send("Awake"); }
                mb.Send("OnEnable");
            }
        }
        static List<MonoBehaviour> Behaviours() =>
            live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        static void Each(string message, params object[] args)
        {
            foreach (var mb in Behaviours())
                if (!mb.gameObject.destroyed && mb.gameObject.activeInHierarchy) mb.Send(message, args);
        }
        static void StartPending()
        {
            foreach (var mb in Behaviours().Where(mb => !mb.started)) { mb.started = true; mb.Send("Start"); }
        }

        /// <summary>One frame of 1/60 s: fixed steps of 0.02 s (FixedUpdate, then the bodies move), Update,
        /// coroutines, then a scene load whose activation is allowed.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = 1 / 60f;
            Time.time += Time.deltaTime;
            while (fixedTime + FixedStep <= Time.time + 1e-5f)
            {
                fixedTime += FixedStep;
                StartPending();
                Each("FixedUpdate");
                foreach (var body in live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
                    body.Step(FixedStep);
            }
            StartPending();
            Each("Update");
            foreach (var mb in Behaviours()) mb.Resume();
            foreach (var load in loads.Where(l => l.allowSceneActivation && !l.isDone).ToList())
            {
                LoadScene(load.sceneName);
                load.isDone = true;
            }
            Input.key = null;
            if (Input.touches.Count > 0) Input.touches[0] = new Touch { fingerId = 0, position = Input.touches[0].position };
        }
        /// <summary>Finger 0 down at, or moved to, a screen point (pixels from the bottom left).</summary>
        public static void Touch(float x, float y)
        {
            var to = new Vector2(x, y);
            var delta = Input.touches.Count > 0 ? to - Input.touches[0].position : new Vector2(0, 0);
            Input.touches.Clear();
            Input.touches.Add(new Touch { fingerId = 0, position = to, deltaPosition = delta });
        }
        public static void Release() => Input.touches.Clear();
        public static void Key(KeyCode key) => Input.key = key;
        public static void Focus(bool focus) => Each("OnApplicationFocus", focus);
        /// <summary>Two colliders meet: each side's scripts get OnTriggerEnter with the other.</summary>
        public static void Trigger(Collider a, Collider b)
        {
            foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) mb.Send("OnTriggerEnter", b);
            foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) mb.Send("OnTriggerEnter", a);
        }
    }
}
