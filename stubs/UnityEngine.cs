// Stand-in for the Unity engine, not Unity: only the members that the game's scripts and the
// example host call, run under plain .NET. What a player would see is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = GameObject.scene.Where(o => o.activeSelf)
                .SelectMany(o => o.components.Prepend<Object>(o)).Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public class GameObject : Object
    {
        // The loaded scene's objects; a scene load destroys them.
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.name == name && o.activeSelf);
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                Console.WriteLine((value ? "shown: " : "hidden: ") + name);
            }
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        // Calls the named method, private ones too, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
            {
                if (script.Method(methodName) != null)
                {
                    script.Call(methodName, value == null ? null : new[] { value });
                    received = true;
                }
            }
            if (!received)
            {
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // An Invoke or a coroutine waiting for its time; a scene load drops them all.
        internal class Pending
        {
            public float due;
            public float rate = -1;
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
        }

        internal static readonly List<Pending> pending = new List<Pending>();

        internal MethodInfo Method(string name)
        {
            return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal object Call(string name, object[] args)
        {
            return Method(name).Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            pending.Add(new Pending { due = Time.time + time, rate = repeatRate, owner = this, method = methodName });
        }

        public void CancelInvoke(string methodName)
        {
            pending.RemoveAll(p => p.owner == this && p.method == methodName);
        }

        public void StartCoroutine(string methodName, object value)
        {
            Resume(new Pending { owner = this, routine = (IEnumerator)Call(methodName, new[] { value }) });
        }

        public void StopAllCoroutines()
        {
            pending.RemoveAll(p => p.owner == this && p.routine != null);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        static void Resume(Pending coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                coroutine.due = Time.time + (wait == null ? 0 : wait.seconds);
                pending.Add(coroutine);
            }
        }

        internal static void RunDue(float end)
        {
            Pending next;
            while ((next = pending.Where(p => p.due <= end).OrderBy(p => p.due).FirstOrDefault()) != null)
            {
                pending.Remove(next);
                Time.time = next.due;
                if (next.routine != null)
                {
                    Resume(next);
                }
                else
                {
                    if (next.rate >= 0)
                    {
                        next.due += next.rate;
                        pending.Add(next);
                    }
                    next.owner.Call(next.method, null);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;

        // Only objects at the root are placed by local position here, so it is their position.
        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Transform FindChild(string name)
        {
            return GameObject.scene.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
    }

    /// <summary>
    /// Quaternion has no members in this stub, unlike Unity's, which holds x, y, z and w.
    /// </summary>
    public struct Quaternion
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag;
    }

    /// <summary>
    /// Collider is empty here, with none of Unity's members such as enabled or isTrigger.
    /// </summary>
    public class Collider : Component
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Play only prints the state name here, where Unity's Animator runs that state's animation
        /// and prints nothing.
        /// </summary>
        public void Play(string stateName)
        {
            Console.WriteLine(name + " plays " + stateName);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // Scaled game time: it stands still while timeScale is 0.
        internal static float time;

        // Host only: one frame of the given seconds ends; what has come due in scaled time runs, in
        // order, and the keys are let go.
        public static void Step(float seconds)
        {
            float end = time + seconds * timeScale;
            MonoBehaviour.RunDue(end);
            time = end;
            Input.down = KeyCode.None;
        }
    }

    /// <summary>
    /// Only None and Escape exist here, so GetKeyDown sees one key at a time, unlike Unity's full
    /// key set.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static KeyCode down;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == down;
        }

        // Host only: the key is down during the next frame.
        public static void Press(KeyCode key)
        {
            down = key;
        }
    }

    public static class Application
    {
        static int loading = -1;

        // The load is carried out by the host after the current call returns.
        public static void LoadLevel(int index)
        {
            loading = index;
        }

        // Host only: the scene to build now, or -1. The old scene's objects and their waiting
        // Invoke calls and coroutines are destroyed; statics and Time.timeScale stay.
        public static int TakeLoad()
        {
            int index = loading;
            if (index >= 0)
            {
                loading = -1;
                GameObject.scene.Clear();
                MonoBehaviour.pending.Clear();
                Console.WriteLine("scene " + index + " loads");
            }
            return index;
        }

        /// <summary>
        /// Quit only prints here; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
        }

        /// <summary>
        /// OpenURL only prints the address here, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }
}
