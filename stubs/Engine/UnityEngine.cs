// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that
// Pfadfinder's scripts call. It keeps the objects of the running scene; the frame loop that calls
// Awake, Start, Update, the coroutines and OnDestroy is the host's part (example/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Marks the object and its children; the host calls OnDestroy and drops them at the end of
        /// the frame, as Unity does.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.IsDestroyed = true;
            foreach (Transform child in gameObject.transform.Children)
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Copies a GameObject with its children and components, their public fields copied; the
        /// copy joins the scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy((GameObject)original, null);
            copy.transform.position = position;
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            GameObject.Scene.Add(copy);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.GetComponents<Component>())
            {
                if (component is Transform)
                {
                    continue;
                }
                Component componentCopy = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(componentCopy, field.GetValue(component));
                }
            }
            foreach (Transform child in original.transform.Children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The objects of the running scene; prefabs are kept outside it.
        /// </summary>
        public static readonly List<GameObject> Scene = new List<GameObject>();

        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public bool activeSelf { get { return active; } }
        public bool IsDestroyed { get; internal set; }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(component => component is T).ConvertAll(component => (T)component).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.Children)
            {
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public List<Transform> Children { get { return children; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        private readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// The running coroutines; the host resumes them each frame once their wait has passed.
        /// </summary>
        public List<IEnumerator> Coroutines { get { return coroutines; } }

        public void StartCoroutine(IEnumerator routine)
        {
            // As in Unity, the routine runs at once up to its first yield.
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    /// <summary>
    /// Its name tells the state it shows.
    /// </summary>
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Camera : Component
    {
        public static Camera main;
        public float orthographicSize = 1.0f;
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        public float Seconds { get; private set; }
    }

    public static class Application
    {
        /// <summary>
        /// A folder in the user's home, named as the product; tests point it elsewhere.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Pfadfinder");

        public static bool isWebPlayer { get { return false; } }

        /// <summary>
        /// The scene that LoadLevel asked for; the host loads it at the end of the frame.
        /// </summary>
        public static string LevelToLoad { get; set; }
        public static bool HasQuit { get; private set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open address: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application quits.");
            HasQuit = true;
        }

        public static void LoadLevel(string name)
        {
            LevelToLoad = name;
        }
    }
}
