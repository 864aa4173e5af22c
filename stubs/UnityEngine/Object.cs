// Stand-in for the game engine's objects, components and player loop: called members only,
// no physics, no rendering. The host program (example, tests) plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>
        /// Only a GameObject can be copied here, and any other Object throws on the cast; Unity
        /// also accepts a component, copies its object and returns the copy's component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Takes effect at once here and removes the object and its children from the scene; Unity
        /// delays destruction until after the current frame's update.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            var component = o as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
            }
            var go = o as GameObject;
            if (go != null)
            {
                GameObject.live.Remove(go);
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            live.Add(this);
        }

        // A prefab: an object outside the scene, only copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            live.Remove(prefab);
            return prefab;
        }

        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(string className)
        {
            return AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + className));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return live.Where(go => go.tag == tag).ToArray();
        }

        // Calls the method of that name on every component that has one, as the engine's physics
        // delivers OnTriggerEnter, OnCollisionEnter and the like.
        public void SendMessage(string methodName, object value)
        {
            // A name that no component has is skipped silently; Unity's SendMessage logs an error
            // by default when nothing receives it.
            foreach (Component component in components.ToArray())
            {
                component.Call(methodName, value);
            }
        }

        /// <summary>
        /// Copies only this object and shallow copies of its components, not its children, and
        /// component fields keep pointing at the original's objects; Unity's Instantiate copies the
        /// whole hierarchy and points references inside it at the copies.
        /// </summary>
        internal GameObject Clone()
        {
            var copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy;
        }

        internal void Collect(Type type, List<Component> found)
        {
            if (!active)
            {
                return;
            }
            found.AddRange(components.Where(type.IsInstanceOfType));
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(type, found);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal int stage;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return gameObject.animation; } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            gameObject.Collect(type, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.stage = 0;
            return copy;
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    // The host's part of the engine: one RunFrame a frame.
    public static class PlayerLoop
    {
        static readonly string[] everyFrame = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Awake runs here only on the next frame, for components still at stage 0; Unity calls
            // Awake as soon as a component is added to an active object.
            Call("Awake", 0);
            Call("Start", 1);
            foreach (string method in everyFrame)
            {
                Call(method, -1);
            }
            GUI.tap = null;
        }

        // Destroys every object of the scene.
        public static void Clear()
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                Object.Destroy(go);
            }
        }

        static void Call(string method, int stage)
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (!go.activeInHierarchy || component.destroyed || (stage >= 0 && component.stage != stage))
                    {
                        continue;
                    }
                    if (stage >= 0)
                    {
                        component.stage = stage + 1;
                    }
                    component.Call(method, null);
                }
            }
        }
    }
}
