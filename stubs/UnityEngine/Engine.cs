// Stand-in for the Unity engine, which can't be had here: only the members that the scripts in src/, the scene,
// the start and the tests use. It does the engine's work for real: coroutines run as Unity runs them, on a clock
// that the frame loop (Engine.Frame) advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Transform
    {
        public Vector3 position { get; set; }
    }

    public class GameObject
    {
        public string name { get; }
        public Transform transform { get; } = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            if (component is MonoBehaviour behaviour)
            {
                Engine.live.Add(behaviour);
            }
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public static T FindObjectOfType<T>() where T : MonoBehaviour
        {
            return Engine.live.OfType<T>().FirstOrDefault();
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Runs the routine up to its first yield; the frame loop resumes it when its wait is over.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the live behaviours of the current scene, the clock in seconds, and the
    /// coroutines waiting for it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static readonly List<(IEnumerator routine, double resumeAt)> waiting = new List<(IEnumerator, double)>();
        public static double time { get; private set; }

        /// <summary>True once Application.Quit was called: the frame loop ends.</summary>
        public static bool quitting { get; internal set; }

        /// <summary>One frame: advances the clock and resumes each coroutine whose wait is over.</summary>
        public static void Frame(double deltaTime)
        {
            time += deltaTime;
            var due = waiting.FindAll(w => w.resumeAt <= time);
            waiting.RemoveAll(w => w.resumeAt <= time);
            foreach (var (routine, _) in due)
            {
                Resume(routine);
            }
        }

        /// <summary>An exception thrown inside a coroutine is logged and ends that coroutine only.</summary>
        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            // A web request completes within its call, so anything else yielded waits one frame.
            var wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            waiting.Add((routine, time + wait));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>A new scene replaces the old one: its objects and coroutines are gone.</summary>
        public static void NewScene()
        {
            Engine.live.Clear();
            Engine.waiting.Clear();
            Engine.quitting = false;
        }
    }
}
