// Stand-in for the Unity engine: objects, GameObjects and components, with the engine's lifecycle.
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
        /// A copy holding its components' field values, active when the original is.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)", original.transform.GetType());
            copy.SetActive(false);
            foreach (var component in original.Components)
            {
                // Every instance field below the engine's bases is copied, serialized or not,
                // whereas Unity's Instantiate copies only serialized fields.
                var clone = component is Transform
                    ? copy.transform
                    : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
                // Fields of the engine's own bases hold the owner and lifecycle state, not values.
                for (var type = component.GetType(); !type.IsAssignableFrom(typeof(MonoBehaviour)); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(clone, field.GetValue(component));
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>
        /// Destroys a GameObject at once: OnDisable, then OnDestroy on each awoken behaviour.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Anything but a GameObject fails this cast, whereas Unity's Destroy also removes a
            // single component and waits until the end of the frame.
            var gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>())
                if (behaviour.awoken)
                    Engine.Send(behaviour, "OnDestroy");
            Engine.GameObjects.Remove(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.GameObjects.Where(g => g.activeSelf).SelectMany(g => g.Components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Built with a RectTransform for its transform when typeof(RectTransform) is among the types.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.GameObjects.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!Components.Any(required.RequiredType.IsInstanceOfType))
                    AddComponent(required.RequiredType);
            var component = Attach((Component)Activator.CreateInstance(type));
            if (activeSelf && component is MonoBehaviour behaviour)
                Engine.Enable(behaviour);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Awake runs on the first activation, OnEnable on each; deactivation calls OnDisable and
        /// stops the coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    Engine.Enable(behaviour);
                }
                else
                {
                    Engine.Send(behaviour, "OnDisable");
                    behaviour.StopAllCoroutines();
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This stub has no enabled flag, so this is just the GameObject's own active state; Unity
        /// also requires the component to be enabled.
        /// </summary>
        public bool isActiveAndEnabled => gameObject.activeSelf;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive GameObject; this stub runs it
            // regardless.
            var coroutine = new Coroutine(this, routine);
            Engine.Run(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.Coroutines.RemoveAll(c => c.Owner == this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        /// <summary>
        /// Without parenting, the local position is the position.
        /// </summary>
        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    }
}
