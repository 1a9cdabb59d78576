// Stand-in for the Unity engine, which cannot be had here: the scene, its objects and the frame loop,
// with only what the scripts in src/ call and what the example and tests need to drive a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame loop: Unity's own part, played here by the example and the tests.</summary>
    public static class Engine
    {
        public const float FrameLength = 1f / 60f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Component> unborn = new List<Component>();
        static readonly List<(float due, Action act)> pending = new List<(float, Action)>();

        /// <summary>Empties the scene and starts time again, so each run begins clean.</summary>
        public static void Reset()
        {
            scene.Clear();
            unborn.Clear();
            pending.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        /// <summary>Steps frames of 1/60 s for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / FrameLength); frame > 0; frame--)
            {
                Time.deltaTime = FrameLength * Time.timeScale;
                Time.time += Time.deltaTime;
                var born = unborn.ToList();
                unborn.Clear();
                // Awake runs here, on the next stepped frame, and not inside AddComponent as in
                // Unity, which calls it at once for an active object.
                born.ForEach(c => Send(c, "Awake"));
                born.ForEach(c => Send(c, "Start"));
                foreach (var b in scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<Behaviour>().ToList())
                {
                    if (b.enabled)
                    {
                        Send(b, "Update");
                    }
                }
                var due = pending.Where(p => p.due <= Time.time).ToList();
                pending.RemoveAll(due.Contains);
                due.ForEach(p => p.act());
            }
        }

        internal static void Later(float seconds, Action act)
        {
            pending.Add((Time.time + seconds, act));
        }

        internal static void Send(object target, string message)
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Later(t, () =>
            {
                // Destroying a component does nothing in this stub, unlike Unity, which removes
                // the component from its object.
                if (obj is GameObject go)
                {
                    go.alive = false;
                    Engine.scene.Remove(go);
                }
            });
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool alive = true;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Inactive objects are found too, unlike Unity, whose GameObject.Find returns only active
        /// ones.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.unborn.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method of that name, private too, after that many seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, () =>
            {
                if (gameObject.alive)
                {
                    Engine.Send(this, methodName);
                }
            });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        /// <summary>Turns toward that point; nothing is rendered, so no rotation is kept.</summary>
        public void LookAt(Vector3 worldPosition)
        {
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>
        /// Values live only in memory for the run, unlike Unity, which saves PlayerPrefs to disk.
        /// </summary>
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }
}
