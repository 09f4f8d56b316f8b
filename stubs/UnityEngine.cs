// Stand-in for the Unity engine, written for this project: only the members that SortVisualizer
// calls, plus Player, which runs frames of 1/60 s on a simulated clock in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// All four parts are zero here; Unity's identity has w = 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        // As in a player: the data folder beside the executable, here under the current directory.
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "SortVisualizer_Data");
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            copy.components.AddRange(original.components.Select(c => c.Clone()));
            copy.transform.parent = null;
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // This removes the object at once and ignores components; Unity destroys after the
            // current frame and can destroy a single component.
            if (obj is GameObject gameObject) Player.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        // As in Unity, a new GameObject has a Transform unless a RectTransform is asked for.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            if (!components.Any(typeof(Transform).IsAssignableFrom)) components = components.Prepend(typeof(Transform)).ToArray();
            this.components.AddRange(components.Select(type => (Component)Activator.CreateInstance(type)));
            Player.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        public Vector2 position { get; internal set; }

        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long wakeFrame;
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(coroutine);
            Player.Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => Player.coroutines.Remove(routine);

        public void StopAllCoroutines() => Player.coroutines.RemoveAll(c => c.owner == this);

        public void Invoke(string methodName, float time)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Player.invokes.Add((Player.Due(time), () => method.Invoke(this, null)));
        }
    }

    // The Unity player's part: the live objects of the one scene, and frames of 1/60 s on a simulated clock.
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(long frame, Action call)> invokes = new List<(long, Action)>();
        static long frame;

        const int FramesPerSecond = 60;

        // Loads a new, empty scene: no object, coroutine or pending Invoke of the last one is left.
        public static void Load()
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
        }

        public static IEnumerable<GameObject> Objects => objects;

        // Runs frames for the given simulated time: each makes the due Invoke calls, then resumes the due coroutines.
        public static void Run(float seconds)
        {
            for (var end = Due(seconds); frame < end; )
            {
                frame++;
                foreach (var invoke in invokes.Where(i => i.frame <= frame).ToList())
                {
                    invokes.Remove(invoke);
                    invoke.call();
                }
                foreach (var coroutine in coroutines.Where(c => c.wakeFrame <= frame).ToList())
                {
                    if (coroutines.Contains(coroutine)) Resume(coroutine);
                }
            }
        }

        // The first frame at which the given time has passed.
        internal static long Due(float seconds) => frame + (long)Math.Ceiling(Math.Round(seconds * FramesPerSecond, 4));

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.wakeFrame = wait == null ? frame + 1 : Due(wait.seconds);
        }
    }
}
