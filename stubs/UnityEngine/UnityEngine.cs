// Stand-in for the Unity engine, which cannot be had here: only what the scripts in src/ call, plus
// the little that the host (example/) needs to run their frames, marked "host side". No physics
// simulation, rendering or audio: sounds, scene loads, quitting, forces and deactivations are each
// written as one line on standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelf && !value)
                Console.WriteLine(name + ": deactivated");
            activeSelf = value;
        }

        // Calls the method of that name, private ones too, on each MonoBehaviour of an active object;
        // a disabled behaviour gets only the trigger messages.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>())
                if (activeSelf && (behaviour.enabled || methodName.StartsWith("OnTrigger")))
                    behaviour.Call(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (var parent = transform; parent != null; parent = parent.parent)
                if (parent.GetComponent<T>() is T found)
                    return found;
            return null;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly List<(decimal time, MonoBehaviour behaviour, string methodName)> invokes =
            new List<(decimal, MonoBehaviour, string)>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add((Time.clock + (decimal)time, this, methodName));
        }

        // Host side: calls the Invoke calls that are due, the earliest first.
        public static void RunInvokes()
        {
            var due = invokes.FindAll(call => call.time <= Time.clock);
            invokes.RemoveAll(call => call.time <= Time.clock);
            foreach (var call in due.OrderBy(call => call.time))
                call.behaviour.Call(call.methodName, null);
        }

        internal static void DropInvokes()
        {
            invokes.Clear();
        }

        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // One fixed step of the force on a mass of 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime;
            Console.WriteLine(gameObject.name + ": force " + force);
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine(gameObject.name + ": sound");
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return SceneManager.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public static class Application
    {
        // Host side: the host ends once quitting is asked.
        public static bool quitAsked;

        public static void Quit()
        {
            quitAsked = true;
            Console.WriteLine("Application: quit");
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        // Host side: the engine's time in seconds, kept exact, advanced by deltaTime each frame.
        public static decimal clock;
    }

    public enum KeyCode
    {
        Return
    }

    public static class Input
    {
        // Host side: the keys and buttons down in this frame, and each axis as last set.
        public static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }

        public static bool GetKey(string name)
        {
            return down.Contains(name);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static float GetAxisRaw(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public struct LayerMask
    {
    }

    public enum QueryTriggerInteraction
    {
        Ignore
    }

    public static class Physics
    {
        // The stand-in's only ground is the plane y = 0.
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return position.y - radius <= 0;
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }

    public struct Vector2
    {
        public float x, y;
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        readonly N.Quaternion value;

        Quaternion(N.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(N.Quaternion.Identity); }
        }

        // Degrees, turned about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var turned = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.value);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        // Degrees from 0 to 360, read back from where the rotation takes the axes.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * new Vector3(0, 1, 0);
                return new Vector3(Degrees(Math.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(Math.Atan2(forward.x, forward.z)), Degrees(Math.Atan2(right.y, up.y)));
            }
        }

        static float Degrees(double radians)
        {
            return (float)((radians * Mathf.Rad2Deg + 360) % 360);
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
        // Host side: the build list that the host gives, and the objects of the active scene.
        public static string[] buildList = new string[0];
        public static readonly List<GameObject> objects = new List<GameObject>();
        static int active, pending = -1;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        public static void LoadScene(string sceneName)
        {
            Load(Array.FindIndex(buildList, name => string.Equals(name, sceneName, StringComparison.OrdinalIgnoreCase)), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(sceneBuildIndex, sceneBuildIndex.ToString());
        }

        // The load takes effect at the next frame.
        static void Load(int index, string asked)
        {
            if (index < 0 || index >= buildList.Length)
            {
                Console.WriteLine("SceneManager: no scene " + asked + " in the build list");
                return;
            }
            Console.WriteLine("SceneManager: load " + buildList[index] + " (" + index + ")");
            pending = index;
        }

        // Host side, at the start of a frame: a pending load destroys the objects and their pending
        // Invoke calls, and gives the build index whose objects the host must now build; else -1.
        public static int TakePendingLoad()
        {
            int index = pending;
            if (index >= 0)
            {
                objects.Clear();
                MonoBehaviour.DropInvokes();
                active = index;
                pending = -1;
            }
            return index;
        }
    }
}
