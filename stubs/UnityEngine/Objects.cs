// Stand-in for the Unity engine: scene objects, their components, and the player loop that sends the
// scripts their messages. No rendering, no real physics: objects touch when their boxes overlap.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        // Puts a copy of the prefab into the running scene, with copies of its components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var part in original.components) {
                copy.components.Add(part.CopyTo(copy));
            }
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        // A prefab stays out of the scene: it never runs, and Instantiate copies it in.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            if (!prefab) {
                Engine.objects.Add(this);
            }
        }

        public Component AddComponent(Type componentType)
        {
            var part = (Component)Activator.CreateInstance(componentType);
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.tag == tag).ToArray(); }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // The delay counts in scaled time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { behaviour = this, method = methodName, time = time });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.behaviour == this); }

        // Calls the script's method of that name, private ones included, where it has one.
        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    // The player loop, run by the host: one call is one frame.
    public static class Engine
    {
        internal class Pending { public MonoBehaviour behaviour; public string method; public float time; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var running = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in running.Where(b => !b.started)) {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            running.ForEach(b => b.Send("FixedUpdate"));
            running.ForEach(b => b.Send("Update"));
            foreach (var pending in invokes.ToList()) {
                if (invokes.Contains(pending) && (pending.time -= Time.deltaTime) <= 0) {
                    invokes.Remove(pending);
                    pending.behaviour.Send(pending.method);
                }
            }

            // A touch begins when two objects with colliders overlap where they didn't the frame before.
            var bodies = objects.Where(o => o.GetComponent<Collider>() != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Count; i++) {
                for (int j = i + 1; j < bodies.Count; j++) {
                    if (Overlap(bodies[i].transform, bodies[j].transform)) {
                        now.Add((bodies[i], bodies[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching)) {
                Touch(a, b);
                Touch(b, a);
            }
            touching = now;

            // The end of the frame: destroyed objects go, and a scene that is loading replaces them all.
            objects.RemoveAll(o => o.destroyed || SceneManagement.SceneManager.next >= 0);
            invokes.RemoveAll(p => !objects.Contains(p.behaviour.gameObject));
            Input.EndFrame();
            if (SceneManagement.SceneManager.next >= 0) {
                SceneManagement.SceneManager.Open();
            }
        }

        static void Touch(GameObject obj, GameObject other)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList()) {
                behaviour.Send("OnTriggerEnter", other.GetComponent<Collider>());
            }
        }

        // Boxes the size of localScale around the positions.
        static bool Overlap(Transform a, Transform b)
        {
            Vector3 p = a.position, q = b.position, size = a.localScale + b.localScale;
            return Math.Abs(p.x - q.x) * 2 < size.x && Math.Abs(p.y - q.y) * 2 < size.y && Math.Abs(p.z - q.z) * 2 < size.z;
        }
    }
}
