// Stand-in for the Unity engine's objects and components (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, Camera, Animator, AudioClip, AudioSource). Nothing is drawn, animated
// or played: an Animator only keeps its bools, and a played sound prints its clip's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() { return id; }

        public override string ToString() { return name; }

        public static implicit operator bool(Object o)
        {
            if ((object)o == null) return false;
            Component c = o as Component;
            return !(c != null ? c.gameObject : o).destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool woken;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Wakes or disables, in the order of creation, each object of this one's subtree whose
        // activity in the hierarchy changes.
        public void SetActive(bool value)
        {
            var subtree = Engine.objects.Where(o => o.transform.IsUnder(transform)).ToList();
            var before = subtree.Select(o => o.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < subtree.Count; i++)
            {
                if (before[i] == subtree[i].activeInHierarchy) continue;
                if (before[i]) Engine.Disable(subtree[i]);
                else if (!Engine.building) Engine.Wake(subtree[i]);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && transform != null && activeInHierarchy)
            {
                woken = true;
                Engine.Wake(c as MonoBehaviour);
            }
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public void SendMessage(string methodName) { Broadcast(methodName); }

        // Calls the message on each script of this object.
        internal void Broadcast(string message, params object[] args)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(message, args);
        }

        // Finds an active object by name.
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        // Calls a script message by name, private methods included, as the engine does; a message
        // that returns IEnumerator runs as a coroutine. An exception is printed and play goes on.
        internal void Call(string message, params object[] args)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try
            {
                var routine = m.Invoke(this, args) as IEnumerator;
                if (routine != null) ((MonoBehaviour)this).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting a parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set { var world = position; parentTransform = value; position = world; }
        }

        public void Translate(Vector3 translation, Space relativeTo) { position += translation; }

        internal bool IsUnder(Transform root)
        {
            return this == root || (parentTransform != null && parentTransform.IsUnder(root));
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(c)) Engine.coroutines.Add(c);
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    // Orthographic: one screen unit is one world unit, and the screen's (0,0) is the camera's x, y.
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position; }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class AudioClip : Object
    {
        // In seconds; the host's clips are blank placeholders, 0 s long.
        public float length;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound " + clip.name); }
    }
}
