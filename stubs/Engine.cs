// Stand-in for the Unity engine (UnityEngine): the player loop that the host steps frame by frame,
// coroutines, keyboard input and scene loading. A plain replacement; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        D,
        E,
        Q,
        S,
        Space,
        Escape,
        LeftShift,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);

        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));

        public static float GetAxis(string axisName) => (GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.A) ? 1f : 0f);
    }

    /// <summary>
    /// What the engine does between the scripts: the host holds keys and steps frames of a fixed
    /// 0.02 s. A frame runs Start for new behaviours, FixedUpdate, the physics step with its trigger
    /// messages, Update, coroutines, then animators.
    /// </summary>
    public static class Engine
    {
        public const float DeltaTime = 0.02f;
        public static bool QuitRequested;
        /// <summary>Builds the named scene, as the engine would load it from its assets.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Layer names by number: Unity's built-in ones; the host adds the game's own.</summary>
        public static readonly string[] Layers = new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.Concat(new string[26]).ToArray();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator body, int frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;
        private static bool stepping;
        private static string pendingScene;

        public static float Time => frame * DeltaTime;

        public static string ActiveScene { get; private set; }

        /// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name) { inScene = false };
            objects.Remove(prefab);
            return prefab;
        }

        public static void Hold(IEnumerable<KeyCode> keys)
        {
            Input.held.Clear();
            Input.held.UnionWith(keys);
        }

        public static void Release()
        {
            Input.held.Clear();
            Input.heldLastFrame.Clear();
        }

        public static void Step()
        {
            stepping = true;
            frame++;
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => !b.started))
            {
                Awake(behaviour);
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Broadcast("FixedUpdate");
            Physics2D.Simulate(DeltaTime);
            Broadcast("Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && Time >= routine.until - 0.001f)
                {
                    routines.Remove(routine);
                    StartCoroutine(routine.owner, routine.body);
                }
            }
            foreach (Animator animator in Components<Animator>())
            {
                animator.Tick(DeltaTime);
            }
            Input.heldLastFrame.Clear();
            Input.heldLastFrame.UnionWith(Input.held);
            stepping = false;
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
        }

        /// <summary>
        /// Clears the scene and has the host build the named one; a load asked for during a frame
        /// happens at its end.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            if (stepping)
            {
                return;
            }
            pendingScene = null;
            foreach (GameObject gameObject in objects.ToList())
            {
                gameObject.Remove();
            }
            routines.Clear();
            Physics2D.contacts.Clear();
            ActiveScene = name;
            Debug.Log("[scene] " + name);
            SceneBuilder(name);
        }

        /// <summary>Runs a script's code; an exception is logged and the game goes on, as in Unity.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Debug.Log($"[error] {inner.GetType().Name} in {inner.TargetSite?.DeclaringType?.Name}.{inner.TargetSite?.Name}: {inner.Message}");
            }
        }

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>The components of type T on the scene's active objects, as a snapshot.</summary>
        internal static List<T> Components<T>() => Active().SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method;
        }

        /// <summary>Calls the message by name on every script of the object, private ones too.</summary>
        internal static void SendMessage(GameObject target, string message, object argument)
        {
            if (target.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(behaviour, message, argument);
                }
            }
        }

        /// <summary>Runs the coroutine up to its next yield and keeps it to resume after that.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            bool running = false;
            Guard(() => running = body.MoveNext());
            if (running)
            {
                float until = body.Current is WaitForSeconds wait ? Time + wait.seconds : 0f;
                routines.Add((owner, body, frame, until));
            }
        }


        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = Method(behaviour.GetType(), message);
            if (method != null && behaviour)
            {
                Guard(() => method.Invoke(behaviour, arguments.Length == 0 ? null : arguments));
            }
        }
    }
}
