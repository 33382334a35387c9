// Stand-in for the Unity engine's runtime (UnityEngine): the host's side of the engine. It keeps the scene's
// objects, runs the frames and the life-cycle messages, moves 2D bodies and sends trigger overlaps, loads the
// scenes the host registers, takes the host's key presses, clones prefabs, and lets the host write serialized
// fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static string pendingScene;
        static readonly List<(double due, Object owner, Action action)> timers = new List<(double, Object, Action)>();
        static readonly List<(double due, GameObject target)> destroys = new List<(double, GameObject)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static double now;
        static bool loading;

        public static string SceneName { get; private set; }

        /// <summary>Registers a scene builder; the order of calls is the build order.</summary>
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders[name] = build;
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        /// <summary>One frame: Starts, FixedUpdate, physics, Update, due Invokes and coroutines, due Destroys, a scene load.</summary>
        public static void Frame()
        {
            now += Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                if (!Running(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate and the physics step run exactly once per frame here. Unity runs them as
            // often as the elapsed time needs, which can be zero or several times.
            Each("FixedUpdate");
            Physics();
            Each("Update");
            foreach (var timer in timers.Where(t => t.due <= now + 1e-6).ToList())
            {
                timers.Remove(timer);
                if (timer.owner) timer.action();
            }
            while (destroys.Any(d => d.due <= now + 1e-6))
            {
                var due = destroys.First(d => d.due <= now + 1e-6);
                destroys.Remove(due);
                DestroyNow(due.target);
            }
            if (pendingScene != null) Load();
            Input.down.Clear();
            Input.up.Clear();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Destroys every scene object and forgets the scenes, timers and keys (between tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            sceneNames.Clear();
            builders.Clear();
            timers.Clear();
            destroys.Clear();
            touching.Clear();
            Input.held.Clear();
            pendingScene = SceneName = null;
            now = 0;
        }

        static bool Running(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        static void Each(string method)
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) if (Running(b)) Call(b, method);
        }

        static void Physics()
        {
            foreach (var body in Live<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            var colliders = Live<Collider2D>();
            var overlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j])) overlaps.Add((colliders[i], colliders[j]));
            // Only enter and exit messages are sent, for every overlapping pair. Unity also sends
            // OnTriggerStay2D while a contact lasts, and needs a trigger collider and a
            // Rigidbody2D.
            foreach (var pair in overlaps.Where(p => !touching.Contains(p))) Trigger(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !overlaps.Contains(p))) Trigger(pair, "OnTriggerExit2D");
            touching = overlaps;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 gap = a.transform.position - b.transform.position;
            return Math.Abs(gap.x) < (a.size.x + b.size.x) / 2 && Math.Abs(gap.y) < (a.size.y + b.size.y) / 2;
        }

        static void Trigger((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a && pair.a.gameObject.activeInHierarchy) Send(pair.a.gameObject, message, new object[] { pair.b });
            if (pair.b && pair.b.gameObject.activeInHierarchy) Send(pair.b.gameObject, message, new object[] { pair.a });
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(o => !o.transform.parent).ToList()) DestroyNow(go);
            SceneName = name;
            loading = true;
            builders[name]();
            loading = false;
            foreach (var go in objects.Where(o => !o.transform.parent).ToList()) Wake(go);
        }

        /// <summary>Writes a field by name, private ones included, as the engine's loader does.</summary>
        public static T Set<T>(this T target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, Members | BindingFlags.DeclaredOnly);
                if (info != null) { info.SetValue(target, value); return target; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Marks a GameObject as a prefab asset: out of the scene, never updated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            foreach (var o in Tree(go)) objects.Remove(o);
            return go;
        }

        /// <summary>Calls a method by name, private ones included; null where there is none.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var info))
            {
                for (var type = target.GetType(); type != null && info == null; type = type.BaseType)
                    info = type.GetMethods(Members | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => Tree(go).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake for the behaviours that have gone live, unless a scene is being built.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading) return;
            foreach (var b in Behaviours(go).Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            var wasActive = Behaviours(go).Where(b => b.awoken && b.gameObject.activeInHierarchy).ToList();
            go.activeSelf = value;
            // Deactivating sends OnDisable, but activating sends no OnEnable here. Unity calls
            // OnEnable whenever a behaviour becomes active.
            foreach (var b in wasActive.Where(b => !b.gameObject.activeInHierarchy)) Call(b, "OnDisable");
            Wake(go);
        }

        internal static void Send(GameObject go, string method, object[] args)
        {
            // A behaviour without the method is skipped silently here, while Unity's SendMessage
            // by default logs an error when nothing receives it.
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
        }

        internal static void At(double delay, Object owner, Action action) => timers.Add((now + delay, owner, action));

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner && owner.gameObject.activeInHierarchy && routine.MoveNext())
                At(routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime, owner, () => Step(owner, routine));
        }

        internal static void Destroy(GameObject go, float delay) => destroys.Add((now + delay, go));

        static void DestroyNow(GameObject go)
        {
            if (!go) return;
            var behaviours = Behaviours(go);
            foreach (var b in behaviours.Where(b => b.awoken && b.gameObject.activeInHierarchy)) Call(b, "OnDisable");
            foreach (var b in behaviours.Where(b => b.awoken)) Call(b, "OnDestroy");
            foreach (var o in Tree(go).ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            go.transform.parent = null;
        }

        /// <summary>Clones the hierarchy; references into the original point at the copies.</summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(original, null, map);
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation;
            }
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            Wake(root);
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent ? original.name : original.name + "(Clone)") { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(copied.GetValue(i), map), i);
                return copied;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copied.Add(Remap(item, map));
                return copied;
            }
            return value;
        }
    }
}
