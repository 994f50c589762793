// Stand-in for the Unity engine (the host): its objects, components and player loop, only as far
// as src/ and the example use them. Host is the engine's own side, which the example drives.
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
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object tests false although the reference is not null.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Unlike Unity, the clone copies only position, scale and shallow copies of the
        /// components, not the children. Its scripts get Awake and Start at the next Begin rather
        /// than during Instantiate.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Skip(1))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            return copy;
        }

        // A game object goes at the end of the frame; an asset such as a texture at once.
        public static void Destroy(Object o)
        {
            // A component passed here is marked destroyed at once and stays in its object's list,
            // whereas Unity removes it at the end of the frame.
            if (o is GameObject g) Host.doomed.Add(g);
            else o.destroyed = true;
        }
        /// <summary>
        /// Only a GameObject is accepted here; Unity also accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            Host.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable, OnDisable or Awake is sent, as Unity would send on
        /// activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool mouseDown, mouseUp;
        internal static KeyCode[] keys = new KeyCode[0];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed step for every frame, not a measured one as in Unity.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// Assignable here, unlike Unity's read-only property; the tests point it at a fresh
        /// folder.
        /// </summary>
        public static string persistentDataPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "walljump");
        // The example plays as the device, not in the editor.
        public static bool isEditor => false;
        public static void Quit() => Host.quit = true;
    }

    // The host's side of the engine: scene builders, the frame loop, input and contacts.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        public static bool quit;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public bool endOfFrame;
        }

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Frame(bool mouseDown = false, bool mouseUp = false, params KeyCode[] keys)
        {
            Input.mouseDown = mouseDown;
            Input.mouseUp = mouseUp;
            Input.keys = keys;
            Begin();
            // FixedUpdate runs exactly once a frame here, whereas Unity runs it as many times as
            // its fixed step fits.
            foreach (var b in Live()) if (b.started) Send(b, "FixedUpdate");
            foreach (var b in Live()) if (b.started) Send(b, "Update");
            foreach (var r in routines.ToArray()) if (!r.endOfFrame && r.until <= Time.time) Step(r);
            foreach (var r in routines.ToArray()) if (r.endOfFrame) Step(r);
            Input.mouseDown = Input.mouseUp = false;
            Input.keys = new KeyCode[0];
            Time.time += Time.deltaTime;
            if (SceneManager.pending >= 0)
            {
                foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.kept) Kill(g);
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = -1;
                scenes[SceneManager.active]();
                Begin();
            }
            doomed.ForEach(Kill);
            doomed.Clear();
        }

        // Awake for every active script that has not had it, then Start likewise.
        static void Begin()
        {
            foreach (var b in Live()) if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in Live()) if (!b.started) { b.started = true; Send(b, "Start"); }
        }

        // A collision between two colliders (none without); where either is a trigger the engine reports a trigger instead.
        public static void Collide(GameObject a, GameObject b, Vector2 point)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!ca || !cb) return;
            if (ca.isTrigger || cb.isTrigger) { Touch(a, b); return; }
            SendAll(a, "OnCollisionEnter2D", new Collision2D(cb, point));
            SendAll(b, "OnCollisionEnter2D", new Collision2D(ca, point));
        }

        public static void Touch(GameObject a, GameObject b)
        {
            SendAll(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
            SendAll(b, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext()) { routines.Remove(r); return; }
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static MonoBehaviour[] Live() => Object.FindObjectsOfType<MonoBehaviour>();

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
            foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
        }

        static void SendAll(GameObject g, string message, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>()) Send(b, message, arg);
        }

        // Messages go by name, private methods included, as the engine sends them; an exception is
        // logged and the loop goes on, as in the engine.
        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            if (!b || !b.gameObject.activeInHierarchy) return;
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active = -1, pending = -1;

        // Takes effect at the end of the frame, as in the engine.
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
