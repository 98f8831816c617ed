// Stand-in for the Unity player loop: scenes, the script life cycle (Awake, Start, Update,
// FixedUpdate), coroutines, Invoke, Destroy and Instantiate, and the contacts that the host
// delivers in place of the physics engine. The host (Player/) registers the scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int frame;
        internal double until;
        internal bool realtime;
    }

    public static class Engine
    {
        /// <summary>
        /// Each Frame call moves time forward by exactly this amount, multiplied by Time.timeScale.
        /// At a time scale of 1, FixedUpdate therefore runs once per frame. In Unity the frame time
        /// varies, so FixedUpdate can run zero or several times in one frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        public static TextWriter Out = Console.Out;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
        internal static readonly List<(Action action, double realtime)> later = new List<(Action, double)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static bool buildingPrefabs, loading, cloning;
        internal static string sceneName, pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static int frameCount;
        internal static double time, realtime, fixedTime;

        public static string SceneName => sceneName;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// The host presses (or releases) a key for the next frame.
        /// </summary>
        public static void Key(KeyCode key, bool down) => (down ? keysDown : keysUp).Add(key);

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        /// <summary>
        /// The objects made inside build are a prefab template: never awakened or updated, only
        /// copied by Instantiate. A path makes it loadable through Resources.Load.
        /// </summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            buildingPrefabs = true;
            try
            {
                GameObject template = build();
                if (path != null)
                {
                    prefabs[path] = template;
                }
                return template;
            }
            finally
            {
                buildingPrefabs = false;
            }
        }

        /// <summary>
        /// Drops every scene, prefab, timer and saved-in-memory state, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            prefabs.Clear();
            later.Clear();
            sceneName = pendingScene = null;
            pendingAsync = null;
            time = realtime = fixedTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            PlayerPrefs.Load();
        }

        /// <summary>
        /// Replaces the current scene by the named one: its objects are all built, then each
        /// active script gets Awake in creation order, then Start.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Out.WriteLine("Error: scene '" + name + "' is not in the build");
                return;
            }
            Unload();
            sceneName = name;
            Out.WriteLine("scene: " + name);
            loading = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                // Awaken sends only Awake. Unlike Unity, no OnEnable follows it for an enabled
                // script.
                Awaken(behaviour);
            }
            Starts();
        }

        /// <summary>
        /// Start for the scripts that have not had it, before their first Update.
        /// </summary>
        private static void Starts()
        {
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
        }

        private static void Unload()
        {
            foreach (GameObject root in roots.ToArray())
            {
                DestroyNow(root);
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            keysDown.Clear();
            keysUp.Clear();
        }

        /// <summary>
        /// Runs one frame: Start for new scripts, FixedUpdate, Update, coroutines, Invoke, then
        /// the destroys and the scene change that the frame asked for.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            realtime += FrameTime;
            time += FrameTime * Time.timeScale;
            Starts();
            while (Time.timeScale > 0 && fixedTime + FrameTime <= time + 1e-6)
            {
                fixedTime += FrameTime;
                foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
                {
                    Call(behaviour, "FixedUpdate", null);
                }
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
            {
                Call(behaviour, "Update", null);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && (coroutine.realtime ? realtime : time) + 1e-6 >= coroutine.until)
                {
                    Step(coroutine);
                }
            }
            foreach (var invoke in invokes.Where(i => i.time <= time + 1e-6).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.owner != null)
                {
                    Call(invoke.owner, invoke.method, null);
                }
            }
            foreach (var entry in later.Where(l => l.realtime <= realtime + 1e-6).ToArray())
            {
                later.Remove(entry);
                entry.action();
            }
            foreach (var entry in destroys.Where(d => d.time <= time + 1e-6).ToArray())
            {
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }
            keysDown.Clear();
            keysUp.Clear();
            if (pendingAsync != null)
            {
                if (pendingAsync.progress >= 0.9f)
                {
                    pendingScene = pendingAsync.scene;
                    pendingAsync.progress = 1;
                    pendingAsync = null;
                }
                else
                {
                    pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.1f);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy);
        }

        internal static void Awaken(Component component)
        {
            if (component is MonoBehaviour behaviour && !loading && !behaviour.awoken && !behaviour.gameObject.template && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
        }

        internal static GameObject FindActive(Func<GameObject, bool> match)
        {
            return roots.ToArray().SelectMany(Objects).FirstOrDefault(go => go.activeInHierarchy && match(go));
        }

        internal static IEnumerable<GameObject> Objects(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject go in Objects(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Component> Tree(GameObject root) => Objects(root).SelectMany(go => go.components.ToArray());

        /// <summary>
        /// Calls a script's method by name, private ones too, as Unity's messages do; an
        /// exception is printed and the frame goes on.
        /// </summary>
        internal static object Call(Component target, string methodName, object argument)
        {
            var key = (target.GetType(), methodName, argument != null);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = FindMethod(key.Item1, methodName, argument != null);
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Out.WriteLine("Exception: " + e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// The most derived method of that name, taking no argument or, when one is given, one.
        /// </summary>
        private static MethodInfo FindMethod(Type type, string methodName, bool withArgument)
        {
            for (; type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = method.GetParameters().Length;
                    if (method.Name == methodName && (count == 0 || (count == 1 && withArgument)))
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            if (routine != null)
            {
                coroutines.Add(coroutine);
                Step(coroutine);
            }
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Out.WriteLine("Exception: " + e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frameCount;
            coroutine.until = 0;
            // Only WaitForSeconds and WaitForSecondsRealtime delay a coroutine. Any other yielded
            // value, including a Coroutine or a nested IEnumerator, resumes it on the next frame,
            // whereas Unity waits for a yielded coroutine to finish.
            coroutine.realtime = coroutine.routine.Current is WaitForSecondsRealtime;
            if (coroutine.routine.Current is WaitForSeconds wait)
            {
                coroutine.until = time + wait.seconds;
            }
            else if (coroutine.routine.Current is WaitForSecondsRealtime realWait)
            {
                coroutine.until = realtime + realWait.seconds;
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target != null)
            {
                destroys.Add((target, time + delay));
            }
        }

        /// <summary>
        /// This removes the objects and drops their coroutines without sending OnDisable or
        /// OnDestroy, which Unity sends to destroyed scripts. The same applies to everything
        /// removed when a scene is unloaded.
        /// </summary>
        private static void DestroyNow(Object target)
        {
            if (target == null)
            {
                return;
            }
            List<Component> gone = target is GameObject go ? Tree(go).ToList() : new List<Component> { (Component)target };
            if (target is GameObject root)
            {
                foreach (GameObject each in Objects(root))
                {
                    each.destroyed = true;
                }
                root.transform.parent = null;
                roots.Remove(root);
            }
            else
            {
                ((Component)target).gameObject.components.Remove((Component)target);
            }
            foreach (Component component in gone)
            {
                component.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>
        /// Gives a new script the UnityEvent fields that Unity's serializer would create.
        /// </summary>
        internal static void FillEvents(Component component)
        {
            foreach (FieldInfo field in Fields(component.GetType()))
            {
                if (typeof(UnityEvent).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
        }

        /// <summary>
        /// The fields Unity serializes: public or [SerializeField], not static, const or
        /// [NonSerialized]; the engine's own components keep all theirs.
        /// </summary>
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool own = type.Assembly == typeof(Engine).Assembly;
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && (own || field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        yield return field;
                    }
                }
            }
        }

        /// <summary>
        /// Copies an object with its children and their components' serialized fields;
        /// references into the copied tree point at the copies, and each copy gets Awake once
        /// the whole tree is built.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 position, Quaternion rotation, bool world)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            cloning = true;
            GameObject copy;
            try
            {
                copy = CloneTree(original, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
                {
                    foreach (FieldInfo field in Fields(pair.Key.GetType()))
                    {
                        // Only three kinds of value are remapped (see Remap): Unity objects inside
                        // the copied tree, Object arrays and UnityEvents. Everything else is
                        // copied by reference, so a List or a nested serializable class stays
                        // shared between the original and the copy, while Unity's Instantiate
                        // gives the copy its own.
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            finally
            {
                cloning = false;
            }
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            if (world)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            else
            {
                copy.transform.localPosition = position;
                copy.transform.localRotation = rotation;
            }
            foreach (Component component in Tree(copy))
            {
                Awaken(component);
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is UnityEvent)
            {
                // A copied UnityEvent starts with no listeners, whereas Unity's Instantiate
                // carries over the event's persistent listeners.
                return Activator.CreateInstance(value.GetType());
            }
            if (value is Object obj && map.TryGetValue(obj, out Object mapped))
            {
                return mapped;
            }
            if (value is Object[] array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array[i], map), i);
                }
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Delivers what the physics engine would: a trigger message (Enter, Stay or Exit) when
        /// b touches a's trigger, or a collision between two solid bodies, to both objects.
        /// Returns why nothing was sent, or null.
        /// </summary>
        public static string Touch(string kind, GameObject a, GameObject b)
        {
            bool collision = kind == "Collision";
            Collider2D colliderA = Collider(a, !collision), colliderB = Collider(b, false);
            if (colliderA == null || colliderB == null)
            {
                return "no enabled collider on an active object";
            }
            if (collision ? colliderA.isTrigger || colliderB.isTrigger : !colliderA.isTrigger && !colliderB.isTrigger)
            {
                return collision ? "a trigger does not collide" : "neither collider is a trigger";
            }
            string message = collision ? "OnCollisionEnter2D" : "OnTrigger" + kind + "2D";
            a.SendMessage(message, collision ? new Collision2D(colliderB) : colliderB);
            b.SendMessage(message, collision ? new Collision2D(colliderA) : colliderA);
            return null;
        }

        private static Collider2D Collider(GameObject go, bool trigger)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return null;
            }
            var colliders = go.components.OfType<Collider2D>().Where(c => c.enabled).ToList();
            return colliders.FirstOrDefault(c => c.isTrigger == trigger) ?? colliders.FirstOrDefault();
        }
    }
}
