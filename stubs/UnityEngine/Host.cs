// Stand-in for the Unity engine: the host's side of the player. It registers the scenes, runs frames at a fixed step,
// sends Unity's messages to the scripts and takes a person's touches and keys. Nothing of the game is in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> dying = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int sceneToLoad = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frameCount;

        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool quitRequested;
        /// <summary>The last address the game opened with Application.OpenURL.</summary>
        public static string openedUrl;

        /// <summary>Scenes get build indexes in the order they are added.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Keeps the object out of the scene: no messages, not found by raycasts or FindObjectOfType.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>PlayerPrefs are read from this file and written to it on each change.</summary>
        public static void UsePrefsFile(string path) => PlayerPrefs.Open(path);

        /// <summary>Drops every object, scene, saved value and input, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Kill(go);
            scenes.Clear();
            routines.Clear();
            dying.Clear();
            sceneToLoad = -1;
            PlayerPrefs.Open(null);
            Input.touch = null;
            Input.keysDown.Clear();
            quitRequested = false;
            openedUrl = null;
        }

        public static void Touch(Vector2 screenPosition)
        {
            var phase = Input.touch == null ? TouchPhase.Began : TouchPhase.Moved;
            Input.touch = new Touch { phase = phase, position = screenPosition };
            Input.mousePosition = screenPosition;
        }

        public static void Lift() => Input.touch = null;

        public static void Press(KeyCode key) => Input.keysDown.Add(key);

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
                if (Alive(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours()) if (Alive(b)) Send(b, "FixedUpdate");
            foreach (var b in Behaviours()) if (Alive(b)) Send(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < frameCount && Time.time >= r.wakeAt) Step(r);
            }
            if (Input.touch is Touch touch) Input.touch = new Touch { phase = TouchPhase.Stationary, position = touch.position };
            Input.keysDown.Clear();
            foreach (var go in dying.ToArray()) Kill(go);
            dying.Clear();
            if (sceneToLoad >= 0) LoadScene();
        }

        static void LoadScene()
        {
            foreach (var go in objects.ToArray()) Kill(go);
            Application.loadedLevel = sceneToLoad;
            sceneToLoad = -1;
            building = true;
            scenes[Application.loadedLevel].build();
            building = false;
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) Refresh(go);
        }

        /// <summary>The components of type T on the objects that are live in the scene.</summary>
        public static IEnumerable<T> Live<T>() => objects.Where(g => g.live).SelectMany(g => g.components).OfType<T>();

        static IEnumerable<Behaviour> Behaviours() => Live<Behaviour>().ToArray();

        static bool Alive(Behaviour b) => b.gameObject.live && b.enabled;

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.frame = frameCount;
            r.wakeAt = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>Brings the object and its children in line with their active state: Awake and OnEnable
        /// when one goes live, OnDisable and the end of its coroutines when it stops.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building) return;
            var parent = go.transform.parent;
            bool live = !go.destroyed && go.activeSelf && (parent == null ? !go.prefab : parent.gameObject.live);
            if (live != go.live)
            {
                go.live = live;
                foreach (var b in go.components.OfType<Behaviour>().ToArray())
                {
                    if (live && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                    if (b.enabled) Send(b, live ? "OnEnable" : "OnDisable");
                    if (!live) routines.RemoveAll(r => r.owner == b);
                }
            }
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            Refresh(go);
            foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Calls the component's method of that name, public or private, if it has one.</summary>
        internal static void Send(Component c, string message)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(c, null);
        }
    }
}
