// Stand-in for the Unity engine's player loop and its static services (Application, Time,
// PlayerPrefs, Debug, WaitForSeconds, Coroutine). The host registers the levels in build order and
// runs the frames; there is no scene file, no rendering and no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        static double time;
        static int frame;
        static (string name, Action build)[] levels;
        static int pendingLevel = -1;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        // Starts a new run: every object, coroutine and preference is dropped and level 0 is loaded.
        public static void Start(params (string name, Action build)[] buildOrder)
        {
            levels = buildOrder;
            PlayerPrefs.values.Clear();
            time = 0;
            Load(0);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            // A behaviour that a Start adds or enables starts in the same frame.
            bool starting = true;
            while (starting)
            {
                starting = false;
                foreach (var b in Active<MonoBehaviour>().ToList())
                {
                    if (b.awake && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.started = starting = true;
                        b.Call("Start");
                    }
                }
            }
            Triggers();
            foreach (var b in Active<MonoBehaviour>().ToList())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.gameObject.activeInHierarchy && (frame == c.frame || time < c.resumeAt || Step(c))) continue;
                coroutines.Remove(c);
            }
            if (pendingLevel >= 0) Load(pendingLevel);
        }

        // The components of a type on the active objects, in the order of creation.
        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        // OnTriggerEnter in the first frame that two boxes, one of them a trigger, overlap in x and
        // y; OnTriggerStay in every frame of the overlap; both on the scripts of both objects.
        static void Triggers()
        {
            var colliders = Active<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    a.gameObject.Broadcast("OnTriggerEnter", b);
                    b.gameObject.Broadcast("OnTriggerEnter", a);
                }
                a.gameObject.Broadcast("OnTriggerStay", b);
                b.gameObject.Broadcast("OnTriggerStay", a);
            }
            touching = now;
        }

        // Runs a coroutine to its next yield; false when it has ended.
        internal static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            var wait = c.routine.Current as WaitForSeconds;
            c.frame = frame;
            c.resumeAt = time + (wait != null ? wait.seconds : 0);
            return true;
        }

        internal static void Wake(GameObject o)
        {
            o.woken = true;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b == null) return;
            if (!b.awake)
            {
                b.awake = true;
                b.Call("Awake");
            }
            if (b.enabled) b.Call("OnEnable");
        }

        internal static void Disable(GameObject o)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awake && b.enabled) b.Call("OnDisable");
            }
            coroutines.RemoveAll(c => c.owner.gameObject == o);
        }

        internal static void LoadLater(int index)
        {
            if (index >= 0 && index < levels.Length) pendingLevel = index;
        }

        internal static int IndexOf(string name)
        {
            return Array.FindIndex(levels, l => l.name == name);
        }

        // Destroys every object of the old level, then builds the new one and wakes its active
        // objects in the order of creation.
        static void Load(int index)
        {
            pendingLevel = -1;
            foreach (var o in objects.ToList())
            {
                if (o.activeInHierarchy) Disable(o);
            }
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].name;
            building = true;
            levels[index].build();
            building = false;
            foreach (var o in objects.ToList())
            {
                if (o.activeInHierarchy && !o.woken) Wake(o);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        // Both load at the end of the frame.
        public static void LoadLevel(int index) { Engine.LoadLater(index); }
        public static void LoadLevel(string name) { Engine.LoadLater(Engine.IndexOf(name)); }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // Kept in memory for the run; an unset key reads 0.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static IEnumerable<string> Keys { get { return values.Keys; } }

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
