// Stand-in for the Unity engine: the built-in components and assets that the scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its bool and trigger parameters; a trigger stays set until the next frame plays it.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => triggers.Contains(name) || parameters.TryGetValue(name, out var value) && value;
        internal void PlayTriggers() => triggers.Clear();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    /// <summary>
    /// A blank placeholder for art.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var value) ? value : default;
    }

    public class ParticleSystem : Component
    {
        private Color color = new Color(1f, 1f, 1f);

        public MainModule main => new MainModule(this);

        /// <summary>
        /// A view of its system: copies still read and write the system's own colour.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get { return system.color; }
                set { system.color = value; }
            }
        }
    }

    /// <summary>
    /// Orthographic; the active one is Camera.main.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3((position.x - center.x) / (2f * orthographicSize * aspect) + 0.5f,
                (position.y - center.y) / (2f * orthographicSize) + 0.5f, position.z - center.z);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
