// Stand-in for the game engine (Unity), not the engine itself: objects, components, transforms
// and the frame loop, with only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive { get { return !destroyed; } }

        // False for null and for an object that has been destroyed, as the engine's objects are.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && o.alive;
        }

        // Puts a copy of a game object, with copies of its components, into the running scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = position;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    copy.components.Add(c.CopyTo(copy));
                }
            }
            return copy;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Engine.toDestroy.Add(go);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;

        // A new game object belongs to the running scene; Engine.Prefab keeps one outside it.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool alive { get { return gameObject.alive; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            MonoBehaviour behaviour = copy as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.started = false;
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The part the engine plays around the scripts: the running scene and its frame loop.
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();

        public static IEnumerable<GameObject> objects { get { return scene; } }

        // Empties the running scene and the frame's input, for a new launch.
        public static void Reset()
        {
            scene.Clear();
            PlayerPrefs.values = null;
            toDestroy.Clear();
            Input.Clear();
            Application.quitRequested = false;
        }

        // A game object kept outside the running scene, to be copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            scene.Remove(go);
            return go;
        }

        // One frame: Start for behaviours not yet started, then Update, in scene order, on
        // active objects; then the destroyed objects leave and the frame's input is over.
        public static void Tick(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            GameObject[] frame = scene.ToArray();
            foreach (GameObject go in frame)
            {
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
            foreach (GameObject go in frame)
            {
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (b.started)
                    {
                        Call(b, "Update");
                    }
                }
            }
            foreach (GameObject go in toDestroy)
            {
                go.destroyed = true;
                scene.Remove(go);
            }
            toDestroy.Clear();
            Input.Clear();
        }

        static List<MonoBehaviour> Behaviours(GameObject go)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        found.Add((MonoBehaviour)c);
                    }
                }
            }
            return found;
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
