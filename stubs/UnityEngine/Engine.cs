// Stand-in for the Unity engine, which can't be had here: the frame loop, messages, coroutines,
// time and scene loading. The host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour m_owner;
            public IEnumerator m_routine;
            public double m_until;
            public int m_frame;
        }

        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        private static List<Routine> s_routines = new List<Routine>();
        internal static int s_frame;

        /// <summary>
        /// Empties the scene and puts time, loading, PlayerPrefs and the random numbers back to a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.Scene().ToArray())
            {
                g.m_destroyed = true;
                g.m_components.ForEach(c => c.m_destroyed = true);
            }
            GameObject.s_roots.Clear();
            s_routines.Clear();
            s_frame = 0;
            Time.Reset();
            SceneManager.s_pending = null;
            Application.loadedLevelName = string.Empty;
            Application.quitRequested = false;
            PlayerPrefs.s_store = null;
        }

        /// <summary>
        /// One frame of dt seconds: Start for new behaviours, Update, coroutines, OnGUI, then a
        /// pending scene load.
        /// </summary>
        public static void Frame(float dt)
        {
            s_frame++;
            Time.Advance(dt);
            Behaviour[] all = GameObject.Scene().SelectMany(g => g.m_components).OfType<Behaviour>().ToArray();
            foreach (Behaviour b in all.Where(b => b.m_isEnabled && !b.m_started))
            {
                b.m_started = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in all.Where(b => b.m_started))
            {
                if (b.m_isEnabled)
                {
                    Send(b, "Update");
                }
            }
            foreach (Routine r in s_routines.ToArray())
            {
                if (s_routines.Contains(r) && (r.m_until < 0 ? s_frame > r.m_frame : Time.s_time + 1e-6 >= r.m_until))
                {
                    Step(r);
                }
            }
            foreach (Behaviour b in all.Where(b => b.m_started))
            {
                if (b.m_isEnabled)
                {
                    Send(b, "OnGUI");
                }
            }
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Calls the named method, private ones too, as Unity sends a message; an exception is
        /// printed and the frame goes on.
        /// </summary>
        internal static void Send(object target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null)
            {
                return;
            }
            int count = m.GetParameters().Length;
            try
            {
                m.Invoke(target, count == args.Length ? args : count == 0 ? null : args.Take(count).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Sends the message to every enabled behaviour of the scene.
        /// </summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in GameObject.Scene().SelectMany(g => g.m_components).OfType<Behaviour>().ToArray())
            {
                if (b.m_isEnabled)
                {
                    Send(b, message, args);
                }
            }
        }

        private static MethodInfo Find(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (!s_methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == message);
                }
                s_methods[key] = m;
            }
            return m;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            Routine r = new Routine { m_owner = owner, m_routine = routine };
            s_routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutines(GameObject g)
        {
            s_routines.RemoveAll(r => r.m_owner.m_gameObject == g);
        }

        private static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                s_routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.m_routine.Current as WaitForSeconds;
            r.m_until = wait == null ? -1 : Time.s_time + wait.m_seconds;
            r.m_frame = s_frame;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    /// <summary>
    /// Moves only when the host runs a frame, so every run is repeatable.
    /// </summary>
    public static class Time
    {
        internal static double s_time;
        internal static double s_realtime;
        private static double s_levelLoad;
        private static float s_timeScale = 1;

        public static float time
        {
            get { return (float)s_time; }
        }

        public static float deltaTime { get; private set; }

        public static float timeSinceLevelLoad
        {
            get { return (float)(s_time - s_levelLoad); }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        internal static void Advance(float dt)
        {
            deltaTime = dt * s_timeScale;
            s_time += deltaTime;
            s_realtime += dt;
        }

        internal static void LevelLoaded()
        {
            s_levelLoad = s_time;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_realtime = 0;
            s_levelLoad = 0;
            s_timeScale = 1;
            deltaTime = 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        internal static string s_pending;

        /// <summary>
        /// The host's builder for a scene: no scene files are written, the builder makes the objects.
        /// </summary>
        public static void Register(string sceneName, Action builder)
        {
            s_builders[sceneName] = builder;
        }

        /// <summary>
        /// Drops every object not kept by DontDestroyOnLoad, then builds the named scene; a scene
        /// that has no builder is logged, as Unity logs one missing from the build, and nothing loads.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!s_builders.ContainsKey(sceneName))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in GameObject.s_roots.Where(g => !g.m_keep).ToArray())
            {
                Object.Destroy(g);
            }
            Application.loadedLevelName = sceneName;
            Time.LevelLoaded();
            s_builders[sceneName]();
        }

        internal static void LoadPending()
        {
            string name = s_pending;
            s_pending = null;
            if (name != null)
            {
                LoadScene(name);
            }
        }
    }
}
