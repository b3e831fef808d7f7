// Stand-in for the Unity engine: the host's frame loop, its clock and the coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop, driven by the host: each Step advances the clock, plays the animators'
    /// triggers, runs pending Starts, then Updates, then the coroutines that are due.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        public static float Time { get; private set; }
        internal static int Frame { get; private set; }

        public static void Step(float deltaTime)
        {
            Time += deltaTime;
            Frame++;
            foreach (var animator in Object.FindObjectsOfType<Animator>())
                animator.PlayTriggers();
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeSelf)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                if (behaviour.gameObject.activeSelf)
                    Send(behaviour, "Update");
            foreach (var coroutine in Coroutines.ToList())
                if (Coroutines.Contains(coroutine) && coroutine.IsDue)
                    Run(coroutine);
        }

        /// <summary>
        /// Destroys every GameObject and sets the clock back, as loading a new scene does.
        /// </summary>
        public static void Reset()
        {
            foreach (var gameObject in GameObjects.ToList())
                Object.Destroy(gameObject);
            Coroutines.Clear();
            Time = 0;
            Frame = 0;
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        internal static void Run(Coroutine coroutine)
        {
            Coroutines.Remove(coroutine);
            if (coroutine.MoveNext())
                Coroutines.Add(coroutine);
        }

        /// <summary>
        /// Calls the message as Unity does: by name, the most derived declaration, private ones of
        /// base classes included; an exception it throws is logged and the engine goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                BindingFlags.DeclaredOnly;
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, flags, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                    catch (System.Exception exception)
                    {
                        System.Console.Error.WriteLine(exception);
                    }
                    return;
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator routine;
        private float resumeTime;
        private int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            this.routine = routine;
        }

        internal bool IsDue => Engine.Frame >= resumeFrame && Engine.Time >= resumeTime;

        /// <summary>
        /// Runs to the next yield; a WaitForSeconds waits for the clock, anything else for the next
        /// frame.
        /// </summary>
        internal bool MoveNext()
        {
            if (!routine.MoveNext())
                return false;
            var wait = routine.Current as WaitForSeconds;
            resumeTime = Engine.Time + (wait == null ? 0f : wait.Seconds);
            resumeFrame = Engine.Frame + 1;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
