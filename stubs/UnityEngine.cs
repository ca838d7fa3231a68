// Stand-in for the Unity engine: the UnityEngine and UnityEngine.UI members that src/ and the example call,
// plus the engine's own part (Engine: the frame loop, scene loads, Destroy at the end of the frame).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal static readonly List<Object> pending = new List<Object>();
        internal int id = ++count;
        internal bool destroyed, kept;
        public string name;

        public int GetInstanceID() => id;
        public static void Destroy(Object obj) => pending.Add(obj);
        /// <summary>
        /// Marks only the object passed. Given a component, the flag stays on that component and
        /// LoadScene, which checks GameObjects, still removes it, unlike Unity, which keeps its
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => target.kept = true;

        internal virtual void Gone() => destroyed = true;

        static bool Null(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Null(a) ? Null(b) : !Null(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Null(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in original.components)
            {
                // The copy keeps the original's name, where Unity adds "(Clone)". Fields are
                // copied shallowly with no remapping to the copy's parts.
                var k = (Component)c.MemberwiseClone();
                k.id = ++count;
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.started = false;
                copy.Add(k);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating calls no OnDisable, unlike Unity.
            if (value) foreach (var b in components.OfType<Behaviour>().Where(b => b.enabled).ToList()) b.Call("OnEnable");
        }

        /// <summary>
        /// Transform is not in components, so GetComponent&lt;Transform&gt;() gives null, unlike
        /// Unity.
        /// </summary>
        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T { gameObject = this });

        internal Component Add(Component c)
        {
            components.Add(c);
            // Awake runs at once even on an inactive object, where Unity waits until the object is
            // first activated.
            c.Call("Awake");
            if (activeSelf && c is Behaviour b && b.enabled) c.Call("OnEnable");
            return c;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag gives an empty array, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();

        /// <summary>
        /// Reaches inactive objects and silently ignores a missing receiver, unlike Unity, which
        /// skips inactive objects and logs an error by default.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => Send(methodName, new[] { value });

        internal void Send(string methodName, object[] args, Type attribute = null)
        {
            foreach (var c in components.ToList()) c.Call(methodName, args, attribute);
        }

        internal override void Gone()
        {
            base.Gone();
            transform.destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.scene.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Messages are found by name, private ones too, and take the argument where they have a parameter.
        internal void Call(string methodName, object[] args = null, Type attribute = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || attribute != null && !m.IsDefined(attribute)) return;
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, (args ?? new object[0]).Take(m.GetParameters().Length).ToArray(), null);
        }

        internal override void Gone()
        {
            base.Gone();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Disabling calls no OnDisable, unlike Unity.
                if (value && gameObject.activeSelf) Call("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { }
    public class Animator : Behaviour { }
    public class Sprite : Object { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => Num.Length();

        internal N.Vector3 Num => new N.Vector3(x, y, z);
        internal static Vector3 V(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => V(a.Num + b.Num);
        public static Vector3 operator -(Vector3 a, Vector3 b) => V(a.Num - b.Num);
        public static Vector3 operator *(Vector3 a, float d) => V(a.Num * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        const float Deg = 180 / MathF.PI;
        internal N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        /// <summary>Rotates z degrees around z, then x around x, then y around y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y / Deg, x / Deg, z / Deg));

        /// <summary>Forward along the given direction, with no roll against world up.</summary>
        public static Quaternion LookRotation(Vector3 forward) => forward.magnitude == 0 ? identity
            : Euler(-MathF.Asin(forward.y / forward.magnitude) * Deg, MathF.Atan2(forward.x, forward.z) * Deg, 0);

        /// <summary>Forward along the first direction, up as near the second as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            N.Vector3 z = N.Vector3.Normalize(forward.Num), x = N.Vector3.Normalize(N.Vector3.Cross(upwards.Num, z)), y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.V(N.Vector3.Transform(point.Num, rotation.q));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
                return new Vector3(Wrap(-MathF.Asin(Math.Clamp(f.y, -1, 1))), Wrap(MathF.Atan2(f.x, f.z)), Wrap(MathF.Atan2(r.y, u.y)));
            }
        }

        static float Wrap(float radians) => (radians * Deg % 360 + 360) % 360;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        /// <summary>From the machine's locale: LC_ALL, else LANG.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var locale = new[] { "LC_ALL", "LANG" }.Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
                return locale.StartsWith("ru") ? SystemLanguage.Russian : locale.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => System.IO.File.Exists("/etc/machine-id")
            ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        /// <summary>One frame: Start where not yet run, then FixedUpdate and Update, then the frame's Destroy calls.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // FixedUpdate runs once per frame with the frame's deltaTime, where Unity uses a fixed
            // timestep. No physics runs, so triggers come only through SendMessage.
            foreach (var b in Live()) if (!b.started && Runs(b)) { b.started = true; b.Call("Start"); }
            foreach (var b in Live()) if (b.started && Runs(b)) b.Call("FixedUpdate");
            foreach (var b in Live()) if (b.started && Runs(b)) b.Call("Update");
            // Destroyed objects get no OnDestroy, unlike Unity.
            foreach (var o in Object.pending.ToList()) if (!o.destroyed) o.Gone();
            Object.pending.Clear();
        }

        static List<MonoBehaviour> Live() => scene.ToList().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeSelf;

        /// <summary>Loads a new scene: every object not marked by DontDestroyOnLoad leaves.</summary>
        public static void LoadScene()
        {
            Object.pending.Clear();
            foreach (var g in scene.Where(g => !g.kept).ToList()) g.Gone();
        }

        /// <summary>An object outside the running scene: a prefab, or another client's copy of an object.</summary>
        public static GameObject Detached(string name)
        {
            var g = new GameObject(name);
            scene.Remove(g);
            return g;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }
}
