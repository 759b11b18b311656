// Stand-in for the Unity engine: objects, components and messages, with only the members that src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null check, whereas Unity also treats destroyed objects as false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        // From active objects only; the array's element type is the type asked for.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, which throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !Engine.building)
            {
                Engine.wake(Engine.objects.Where(o => o.activeInHierarchy && o.is_under(this)).ToList());
            }
        }

        bool is_under(GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.is_under(root));

        /// <summary>
        /// Awake and OnEnable wait for the scene load or a later SetActive, whereas Unity runs them
        /// inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);

        // Calls every method of that name, public or private, taking nothing or the argument, on every script of the object.
        public void SendMessage(string method, object arg = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                foreach (var m in component.GetType().GetMethods(Engine.any_instance).Where(m => m.Name == method))
                {
                    var parameters = m.GetParameters();
                    if (parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(arg)))
                    {
                        m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, parameters.Length == 0 ? null : new[] { arg }, null);
                        received = true;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public void SendMessage(string method) => gameObject.SendMessage(method);
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }

        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// The delay is rounded to whole frames at ten per second and ignores Time.timeScale; Unity
        /// counts scaled seconds.
        /// </summary>
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Engine.frame + (int)Math.Round(time * Engine.frames_per_second)));

        public void StartCoroutine(string method)
        {
            var routine = (IEnumerator)GetType().GetMethod(method, Engine.any_instance).Invoke(this, null);
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(routine);
            }
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
