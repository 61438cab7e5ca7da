// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call,
// with a frame loop (Engine) that a host program drives. Written from the scripts' use of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => o is Object other ? this == other : Gone(this) && o == null;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static void DestroyObject(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.Components().Where(type.IsInstanceOfType).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Wakes the scripts that become active; sends OnDisable to those that go from active to inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            var wasActive = Engine.Tree(this).Where(o => o.activeInHierarchy).ToList();
            active = value;
            // No OnEnable is ever sent, unlike Unity, which calls it on scripts that become
            // active.
            if (value)
                Engine.Wake();
            else
                foreach (var script in wasActive.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.awake && b.enabled))
                    Engine.Send(script, "OnDisable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The name is copied once, unlike Unity, where a component's name always follows its
            // GameObject's; Awake also waits for the next Wake instead of running on add as in
            // Unity.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Inactive children are searched too, unlike Unity, whose default skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() => Engine.Tree(this).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Calls the method of that name on each script here, with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // options is ignored, so RequireReceiver gives no error when nothing answers, unlike
            // Unity, which logs one.
            foreach (var script in GetComponents<MonoBehaviour>()) Engine.Send(script, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>World position and rotation only: a child does not move with its parent.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void DetachChildren() { foreach (var child in children.ToList()) child.parent = null; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, -1, () => Engine.Send(this, methodName));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, time, repeatRate, () => Engine.Send(this, methodName));
    }

    /// <summary>
    /// The frame loop: scenes are builders registered by name; each Frame runs the scripts' Awake, Start,
    /// Update, invokes, coroutines and LateUpdate, then the destroys and the scene load of that frame.
    /// </summary>
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public Func<bool> resume; public int frame; }
        class Timer { public Object owner; public double due; public float repeat; public Action act; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quitting;
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly HashSet<string> reported = new HashSet<string>();
        internal static string pendingScene;
        internal static (AsyncOperation operation, string scene) loading;
        internal static bool building;
        internal static double now;
        static int frameCount;

        public static void Register(string scene, Action build)
        {
            if (!scenes.ContainsKey(scene)) sceneNames.Add(scene);
            scenes[scene] = build;
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();
        internal static IEnumerable<Component> Components() => Active().SelectMany(o => o.components).ToList();
        public static List<MonoBehaviour> Scripts() => Components().OfType<MonoBehaviour>().ToList();
        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        /// <summary>Replaces the scene now: every object of the old one is destroyed, statics stay.</summary>
        public static void Load(string scene)
        {
            objects.ForEach(Discard);
            objects.Clear(); routines.Clear(); timers.Clear(); doomed.Clear();
            pendingScene = null; loading = default;
            Application.loadedLevelName = scene;
            Application.loadedLevel = sceneNames.IndexOf(scene);
            Build(scenes[scene]);
        }

        /// <summary>Runs a builder with Awake held back until its inspector fields are wired.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            Wake();
        }

        internal static void Wake()
        {
            if (building) return;
            foreach (var script in Scripts().Where(b => !b.awake)) { script.awake = true; Send(script, "Awake"); }
        }

        internal static void NextFrame(Action action) => nextFrame.Add(action);

        /// <summary>One frame; input, as a host's clicks and touches, comes after Start and before Update.</summary>
        public static void Frame(Action input = null)
        {
            var actions = nextFrame.ToList();
            nextFrame.Clear();
            actions.ForEach(Guard);
            Wake();
            foreach (var script in Scripts().Where(b => !b.started))
                if (Runs(script)) { script.started = true; Send(script, "Start"); }
            input?.Invoke();
            Each("Update");
            foreach (var timer in timers.Where(t => now >= t.due - 1e-6).ToList())
            {
                if (timer.repeat < 0 || timer.owner == null) timers.Remove(timer); else timer.due += timer.repeat;
                if (timer.owner) Guard(timer.act);
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.frame < frameCount && (routine.resume == null || routine.resume())) Step(routine);
            }
            Each("LateUpdate");
            doomed.ToList().ForEach(Remove);
            doomed.Clear();
            if (loading.operation != null)
            {
                loading.operation.progress = Math.Min(1, loading.operation.progress + 0.25f);
                if (loading.operation.isDone) pendingScene = loading.scene;
            }
            if (pendingScene != null) Load(pendingScene);
            now += Time.deltaTime;
            frameCount++;
        }

        static void Each(string message)
        {
            foreach (var script in Scripts().Where(b => b.started))
                if (Runs(script)) Send(script, message);
        }

        /// <summary>Checked at each call, since an earlier script may have switched this one off.</summary>
        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy && !script.destroyed;

        /// <summary>Calls a method by name (private too) when the script has it; an exception is printed.</summary>
        public static void Send(Component target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            Guard(() =>
            {
                try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }, target.GetType().Name + "." + method);
        }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (var script in Scripts()) Send(script, method, args);
        }

        /// <summary>Prints each distinct exception once and lets the frame go on.</summary>
        static void Guard(Action action) => Guard(action, "frame");
        static void Guard(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                if (reported.Add(where + e.GetType().Name)) Console.WriteLine($"Exception in {where}: {e.GetType().Name}: {e.Message}");
            }
        }

        internal static void Schedule(Object owner, float delay, float repeat, Action act) =>
            timers.Add(new Timer { owner = owner, due = now + delay, repeat = repeat, act = act });

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0) Schedule(obj, t, -1, () => doomed.Add(obj));
            else doomed.Add(obj);
        }

        /// <summary>
        /// No OnDestroy is sent to destroyed scripts, here or in Load, unlike Unity, which calls
        /// it.
        /// </summary>
        static void Remove(Object obj)
        {
            if (obj is Component component) { component.gameObject.components.Remove(component); component.destroyed = true; }
            if (obj is not GameObject root) return;
            foreach (var o in Tree(root).ToList()) { Discard(o); objects.Remove(o); }
        }

        static void Discard(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, frame = frameCount };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            try
            {
                while (r.stack.Count > 0)
                {
                    var top = r.stack.Peek();
                    if (!top.MoveNext()) { r.stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                    r.frame = frameCount;
                    if (top.Current is WaitForSeconds wait) { var due = now + wait.seconds; r.resume = () => now >= due - 1e-6; }
                    else if (top.Current is AsyncOperation operation) r.resume = () => operation.isDone;
                    else r.resume = null;
                    return;
                }
            }
            catch (Exception e) { Console.WriteLine($"Exception in coroutine of {r.owner.GetType().Name}: {e.Message}"); }
            routines.Remove(r);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone => progress >= 1;
    }

    public static class Time
    {
        /// <summary>The fixed frame of the stand-in's loop, in seconds.</summary>
        public const float frame = 1 / 30f;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts exactly Time.frame of scaled time, unlike Unity, whose deltaTime is
        /// the measured frame time.
        /// </summary>
        public static float deltaTime => frame * timeScale;
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static int loadedLevel;

        public static void LoadLevel(string name) => Engine.pendingScene = name;
        public static void LoadLevel(int index) => LoadLevel(Engine.sceneNames[index]);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.loading = (new AsyncOperation(), name);
            return Engine.loading.operation;
        }

        public static void Quit()
        {
            // Quit always sends OnApplicationQuit and ends the host loop; Unity ignores Quit in
            // the editor.
            Engine.Broadcast("OnApplicationQuit");
            Engine.quitting = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run, unlike Unity, which keeps them across runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Input
    {
        /// <summary>What the host set for each axis.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3();

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        Numerics.Vector3 Value => new Numerics.Vector3(x, y, z);
        static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Value + b.Value);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Value - b.Value);
        public static Vector3 operator *(Vector3 a, float d) => From(a.Value * d);
        public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(a.Value, b.Value);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target.Value - current.Value;
            var distance = toTarget.Length();
            return distance <= maxDistanceDelta ? target : From(current.Value + toTarget / distance * maxDistanceDelta);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = From(Numerics.Quaternion.Identity);

        Numerics.Quaternion Value => new Numerics.Quaternion(x, y, z, w);
        static Quaternion From(Numerics.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };

        /// <summary>The rotation whose forward (+z) is the given direction, with y up; identity for a zero one.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.x == 0 && forward.y == 0 && forward.z == 0) return identity;
            var world = Numerics.Matrix4x4.CreateWorld(Numerics.Vector3.Zero, -new Numerics.Vector3(forward.x, forward.y, forward.z), Numerics.Vector3.UnitY);
            return From(Numerics.Quaternion.CreateFromRotationMatrix(world));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Numerics.Quaternion.Slerp(a.Value, b.Value, Math.Clamp(t, 0, 1)));
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##}, {w:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color white = new Color(1, 1, 1, 1);
        public static readonly Color red = new Color(1, 0, 0, 1);

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum WrapMode { Once, Loop }

    public class Collider : Component { }
    public class CharacterController : Collider { }
    public struct AnimatorStateInfo { }
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>Plays one clip at a time: Loop plays until another is played, Once for the clip's length of scaled time.</summary>
    public class Animation : Component
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public readonly List<string> queued = new List<string>();
        AnimationClip playing;
        double playedAt;

        public void Play() { playing = clip; playedAt = Engine.now; }
        /// <summary>
        /// PlayQueued only records the name, and nothing plays it later, unlike Unity, which plays
        /// it once the current clip ends.
        /// </summary>
        public void PlayQueued(string animation) => queued.Add(animation);
        public bool isPlaying => playing != null && (wrapMode == WrapMode.Loop || Engine.now < playedAt + playing.length);
    }

    /// <summary>No sound device here: playing does nothing.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        /// <summary>
        /// Only a flag here; Unity pauses the audio.
        /// </summary>
        public static bool pause;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the host machine's name, unlike Unity, which gives the device's model.
        /// </summary>
        public static string deviceModel => Environment.MachineName;
    }

    public enum AndroidActivityIndicatorStyle { Large }

    /// <summary>No device here: the activity indicator is a flag.</summary>
    public static class Handheld
    {
        public static bool activityIndicatorRunning;
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() => activityIndicatorRunning = true;
    }
}
