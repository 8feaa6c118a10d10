// Stand-in for the Unity engine's frame loop, not Unity: the host (the example and the tests) calls
// Step to move time on and Reset to empty the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        /// <summary>Start once on each enabled script that has not started, then FixedUpdate, then
        /// Update, then the due coroutines; the mouse release lasts one frame.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frame++;
            var scripts = GameObject.all.SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(script => Live(script) && !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(Live))
                Call(script, "FixedUpdate");
            foreach (var script in scripts.Where(Live))
                Call(script, "Update");
            foreach (var routine in routines.ToList())
            {
                if (!InScene(routine.owner) || (routine.frame < frame && routine.due <= Time.time && !Resume(routine)))
                    routines.Remove(routine);
            }
            Input.released.Clear();
        }

        public static void Reset()
        {
            GameObject.all.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.mousePosition = new Vector3();
            Input.released.Clear();
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = null;
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Resume(routine))
                routines.Add(routine);
        }

        /// <summary>A WaitForSeconds resumes on the first frame at or after its time, anything else
        /// on the next frame. A routine that throws ends.</summary>
        static bool Resume(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            var wait = routine.body.Current as WaitForSeconds;
            routine.due = Time.time + (wait == null ? 0f : wait.seconds);
            routine.frame = frame;
            return true;
        }

        /// <summary>The method found first from the most derived class upward, private or public.</summary>
        internal static void Call(MonoBehaviour script, string name, object value = null)
        {
            for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                if (method == null)
                    continue;
                try
                {
                    method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.InnerException);
                }
                return;
            }
        }

        /// <summary>Attached, in the scene, and active with all its parents.</summary>
        static bool InScene(MonoBehaviour script)
        {
            var gameObject = script.gameObject;
            return gameObject.components.Contains(script) && GameObject.all.Contains(gameObject) && gameObject.activeInHierarchy;
        }

        static bool Live(MonoBehaviour script)
        {
            return script.enabled && InScene(script);
        }
    }
}
