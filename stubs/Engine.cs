// Stand-in for the game engine, which these machines don't have: only what the scripts in src/ call,
// plus Engine.Frame and Engine.scene, SceneManager.builders, Input's fields and FindObjectOfType(Type) for
// the host that drives it.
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

        /// <summary>
        /// Only a null reference is false here. Unity also treats a destroyed object as false,
        /// whereas here a destroyed GameObject still tests true.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone gets shallow copies of the original's own components, no children, and is
            // always active. Unity copies the whole hierarchy and keeps the original's active
            // state.
            var copy = new GameObject(original.name + "(Clone)") { layer = original.layer };
            copy.transform.position = position;
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            if (obj == null) return;
            // With no delay the object leaves the scene at once, while Unity destroys it only
            // after the current frame's updates.
            if (t == 0) Engine.scene.Remove(obj);
            else obj.dieAt = Math.Min(obj.dieAt, Time.time + t);
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.Active<Component>().FirstOrDefault(type.IsInstanceOfType);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal float dieAt = float.MaxValue;
        public Transform transform = new Transform();
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);

        /// <summary>
        /// Nothing else runs on a change, and children stay active under an inactive parent. Unity
        /// sends OnEnable and OnDisable and deactivates the children too.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

        internal void Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform
    {
        Transform parent;
        Vector3 local;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike in Unity, where they shape a
            // child's world position.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            var world = position;
            parent = p;
            position = world;
        }

        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

        public void Rotate(Vector3 angles) => eulerAngles += angles;
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 right => new Vector2(1, 0);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Normalize()
        {
            var m = (float)Math.Sqrt(x * x + y * y);
            if (m > 0) { x /= m; y /= m; }
        }

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static implicit operator int(LayerMask m) => m.value;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        public Bounds bounds => new Bounds { size = size };

        // How far each axis of a box of size s at p stands clear of this box; below 0 on both, they overlap.
        internal Vector2 Gap(Vector2 p, Vector2 s)
        {
            var c = transform.position;
            return new Vector2(Math.Abs(p.x - c.x) - (size.x + s.x) / 2, Math.Abs(p.y - c.y) - (size.y + s.y) / 2);
        }

        internal bool Overlaps(Collider2D o)
        {
            var g = Gap(o.transform.position, o.size);
            return g.x < 0 && g.y < 0;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.Active<Collider2D>().FirstOrDefault(c =>
            {
                var g = c.Gap(point, default);
                float x = Math.Max(g.x, 0), y = Math.Max(g.y, 0);
                return (layerMask & 1 << c.gameObject.layer) != 0 && x * x + y * y <= radius * radius;
            });
    }

    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        public static KeyCode? key;
        public static bool press, release;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode k) => key == k;
        public static bool GetKey(KeyCode k) => key == k;
        public static bool GetMouseButtonDown(int button) => press;
        public static bool GetMouseButtonUp(int button) => release;
    }

    public static class Time
    {
        public static float timeScale = 1, time;
        /// <summary>
        /// Every frame lasts a fixed 0.02 s of scaled time, whereas in Unity deltaTime follows the
        /// real frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int RandomRange(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for this run only; Unity keeps them on disk between runs.
        /// </summary>
        static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key) => floats.GetValueOrDefault(key);
        public static void SetFloat(string key, float value) => floats[key] = value;
    }

    public static class Application
    {
        public static bool isPlaying = true;

        /// <summary>
        /// Quit only clears isPlaying, which the host loop reads. In Unity isPlaying is read-only
        /// and Quit ends the player.
        /// </summary>
        public static void Quit() => isPlaying = false;
    }

    // The host side: the scene, and one frame of 0.02 s.
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        static List<(float due, IEnumerator routine)> routines = new List<(float, IEnumerator)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Frame()
        {
            var load = SceneManagement.SceneManager.next;
            if (load != null)
            {
                scene.Clear();
                routines.Clear();
                SceneManagement.SceneManager.next = null;
                SceneManagement.SceneManager.builders[load]();
            }
            Each("Start");
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            Time.time += Time.deltaTime;
            foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
            scene.RemoveAll(g => g.dieAt <= Time.time);
            Input.key = null;
            Input.press = Input.release = false;
        }

        internal static void Resume(IEnumerator routine)
        {
            // Only a WaitForSeconds may be yielded here, and anything else, null included, throws.
            // Unity also accepts null and other yield instructions.
            if (routine.MoveNext()) routines.Add((Time.time + ((WaitForSeconds)routine.Current).seconds, routine));
        }

        internal static IEnumerable<T> Active<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>());

        // Start goes once to each behaviour that has not started; any other message only to those that have.
        static void Each(string method)
        {
            foreach (var b in scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
            {
                if (b.gameObject.activeSelf && scene.Contains(b.gameObject) && b.started == (method != "Start"))
                {
                    b.started = true;
                    b.Send(method);
                }
            }
        }

        static void Physics()
        {
            var dt = Time.deltaTime;
            var colliders = Active<Collider2D>().ToList();
            foreach (var body in Active<Rigidbody2D>().ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.transform.position += body.velocity * dt;
                var own = body.GetComponent<Collider2D>();
                foreach (var c in colliders)
                {
                    if (own && c != own && !c.isTrigger && body.velocity.y < 0 && own.Overlaps(c))
                    {
                        body.transform.position = new Vector3(body.transform.position.x, c.transform.position.y + (c.size.y + own.size.y) / 2);
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter2D", b);
                        foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string next;

        public static void LoadScene(string name) => next = name;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
