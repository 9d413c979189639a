// Stand-in for the Unity engine (UnityEngine), which these machines lack: only the members that the
// game's scripts and the player call. It does the engine's part plainly: the frame, script messages,
// trigger contacts, audio timing, Instantiate, Destroy and scene loading. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // The copy lands exactly on the parent's position, and its children keep their offsets
            // from it, unlike Unity, which places it at the original's position taken relative to
            // the parent.
            GameObject copy = Engine.Copy(original, parent.position + original.transform.position * -1);
            copy.transform.parent = parent;
            return copy;
        }

        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes, and no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A tag that no active object carries gives null, and so does an undefined tag, unlike
        /// Unity, which throws for that.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null) return component;
            }
            return default;
        }

        public T GetComponentInChildren<T>() =>
            Engine.Tree(gameObject).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        // Positions are kept in world space; a new parent keeps the child where it stands.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this); else Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
            }
        }

        /// <summary>
        /// Only a direct child's name matches, unlike Unity, which also takes paths such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Messages are found by name, private methods included, as the engine does.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Sprite : Object { }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class Collider2D : Component
    {
        public float radius;
    }

    public class Animator : Component
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        public void SetFloat(string name, float value) => floats[name] = value;

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        private float time;

        public void Play()
        {
            isPlaying = clip != null;
            time = 0;
        }

        internal void Advance(float seconds)
        {
            time += seconds;
            if (!isPlaying || time < clip.length) return;
            if (loop) time -= clip.length; else isPlaying = false;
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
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

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s, unlike Unity, where deltaTime is the measured frame
        /// time.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode { F2 }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> pressedFrame = new Dictionary<KeyCode, int>();

        public static bool GetKeyDown(KeyCode key) => pressedFrame.GetValueOrDefault(key, -1) == Time.frameCount;

        // Not the engine's API: the player presses a key for the next frame.
        public static void PressKey(KeyCode key) => pressedFrame[key] = Time.frameCount + 1;
    }

    /// <summary>
    /// Not the engine's API: the engine's own loop, which the player drives, over the loaded scene.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static string sceneToLoad;
        internal static string sceneName;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The active objects of the loaded scene, parents before their children.</summary>
        public static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(Tree);

        internal static IEnumerable<GameObject> Tree(GameObject o) => !o.active
            ? Enumerable.Empty<GameObject>()
            : new[] { o }.Concat(o.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        public static void Frame()
        {
            Time.frameCount++;
            List<MonoBehaviour> scripts = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // No Awake or OnEnable is ever sent, unlike Unity; Start reaches each script at the
            // beginning of its first frame.
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                script.Send("Update");
            }

            // Every collider counts as a circle, and any overlapping pair gets trigger messages
            // with no Rigidbody2D or trigger flag needed, unlike Unity.
            List<Collider2D> colliders = Active().SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 p = colliders[i].transform.position, q = colliders[j].transform.position;
                    float reach = colliders[i].radius + colliders[j].radius;
                    if ((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y) < reach * reach) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in now.Except(touching)) Contact("OnTriggerEnter2D", pair);
            foreach (var pair in touching.Except(now)) Contact("OnTriggerExit2D", pair);
            touching = now;

            foreach (AudioSource source in Active().SelectMany(o => o.components.OfType<AudioSource>()))
            {
                source.Advance(Time.deltaTime);
            }

            foreach (Object obj in destroyed)
            {
                // Destroyed objects get no OnDestroy message, unlike Unity.
                if (obj is Component component) component.gameObject.components.Remove(component);
                else if (((GameObject)obj).transform.parent is Transform parent) parent.children.Remove(((GameObject)obj).transform);
                else roots.Remove((GameObject)obj);
            }
            destroyed.Clear();

            if (sceneToLoad != null) Load();
        }

        private static void Load()
        {
            sceneName = sceneToLoad;
            sceneToLoad = null;
            roots.Clear();
            touching.Clear();
            scenes[sceneName]();
            // Only sources present at the scene load start here; copies made later by Instantiate
            // do not play on awake, unlike Unity.
            foreach (AudioSource source in Active().SelectMany(o => o.components.OfType<AudioSource>()).Where(s => s.playOnAwake))
            {
                source.Play();
            }
        }

        private static void Contact(string message, (Collider2D a, Collider2D b) pair)
        {
            foreach (MonoBehaviour script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send(message, pair.b);
            foreach (MonoBehaviour script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send(message, pair.a);
        }

        /// <summary>A copy with its components, their fields' values and its children; its scripts start anew.</summary>
        internal static GameObject Copy(GameObject original, Vector3 offset)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = original.transform.position + offset;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => c is not Transform))
            {
                Component clone = component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Copy(child.gameObject, offset).transform.parent = copy.transform;
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.sceneToLoad = name;

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
