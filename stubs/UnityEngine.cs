// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain
// replacement that lets the game's scripts run outside Unity. It renders nothing and has no physics;
// the host builds the objects in code, plays frames with Engine.Play and delivers collisions with
// SendMessage("OnTriggerEnter", collider). Vector3 and Quaternion are System.Numerics' own.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Vector3Directions
    {
        extension(Vector3)
        {
            public static Vector3 up => Vector3.UnitY;
        }
    }

    public class Object
    {
        public string name;

        // A destroyed object is inactive, no longer found and no longer updated; a destroyed
        // component leaves its object.
        public static void Destroy(Object target)
        {
            if (target is GameObject o)
            {
                o.destroyed = true;
                o.transform.SetParent(null);
                Engine.objects.Remove(o);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        // Only objects active in the hierarchy are found, as in Unity.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.CreateFromAxisAngle(Vector3.Normalize(axis), angle * System.MathF.PI / 180);
            position = point + Vector3.Transform(position - point, turn);
            rotation = turn * rotation;
        }

        // Turns the forward axis (z) to the target, keeping the up axis upright.
        public void LookAt(Transform target)
        {
            var forward = Vector3.Normalize(target.position - position);
            rotation = Quaternion.CreateFromYawPitchRoll(System.MathF.Atan2(forward.X, forward.Z), -System.MathF.Asin(forward.Y), 0);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal object Call(string methodName, params object[] arguments) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });
        public void StartCoroutine(string methodName) => Engine.Step(new Engine.Routine { owner = this, body = (IEnumerator)Call(methodName), name = methodName });
        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The stand-in's own frame loop, for the host: what Unity's player loop does each frame.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public float wait;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static int frame;

        // Plays the given number of frames, each lasting length seconds of unscaled time.
        public static void Play(float length, int frames = 1)
        {
            for (int f = 0; f < frames; f++)
            {
                frame++;
                Time.deltaTime = length * Time.timeScale;
                var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in behaviours.Where(b => !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (var b in behaviours.Where(b => b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b)))
                    b.Call("Update");
                foreach (var r in routines.ToList())
                    if (routines.Contains(r) && r.frame < frame && (r.wait -= Time.deltaTime) <= Time.deltaTime / 1000)
                        Step(r);
            }
        }

        // Unloads the current scene: every object and coroutine goes away.
        public static void Clear()
        {
            foreach (var o in objects.ToList())
                Object.Destroy(o);
            routines.Clear();
        }

        // Runs a coroutine up to its next yield; WaitForSeconds waits scaled time, anything else a frame.
        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
            routine.frame = frame;
            routines.Add(routine);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static float ambientIntensity = 1;
    }

    // Missing art: a blank material that only has its name.
    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
    }

    // The legacy particle emitter: only its settings, nothing is emitted.
    public class ParticleEmitter : Component
    {
        public float minSize = 1, maxSize = 1, angularVelocity, rndAngularVelocity;
        public Vector3 worldVelocity, localVelocity, rndVelocity;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scenes are not written: the name asked for is kept for the host, which builds that scene.
        public static string requested;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            requested = sceneName;
            Engine.Clear();
        }
    }
}
