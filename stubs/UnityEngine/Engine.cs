// Stand-in for the Unity engine, which is not rebuilt: the frame loop that calls the scripts'
// Start, Update and collision messages and runs their coroutines, plus time, input, scenes, logging
// and JSON. Engine is the stand-in's own class: the start feeds it input and steps it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Input held in the coming frame, set by the start.</summary>
        public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool Mouse, MouseDown;
        /// <summary>Scene builders by build index.</summary>
        public static List<Action> Scenes = new List<Action>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool Quitting;
        /// <summary>Every object of the scene.</summary>
        public static IReadOnlyList<GameObject> Objects => GameObject.all;

        static double time;
        static int frame;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double at;
            public bool endOfFrame;
            public int frame;
        }

        /// <summary>
        /// One frame: Start on behaviours not yet started, physics, Update, coroutines, then the
        /// end of the frame, where destroyed objects and components leave.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            Physics.Step(deltaTime);
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (b.started) Call(b, "Update", null);
            foreach (Routine r in routines.ToArray())
                if (!r.endOfFrame && r.frame != frame && time >= r.at - 1e-6) Advance(r);
            foreach (Routine r in routines.ToArray())
                if (r.endOfFrame) Advance(r);
            Purge();
        }

        /// <summary>Destroys every object of the scene and runs the builder of that build index.</summary>
        public static void Load(int index)
        {
            foreach (GameObject go in GameObject.all) Object.Destroy(go);
            Purge();
            routines.Clear();
            Physics.Clear();
            Scenes[index]();
        }

        internal static void Run(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            r.frame = frame;
            r.endOfFrame = false;
            bool more = false;
            try { more = !r.owner.destroyed && r.it.MoveNext(); }
            catch (Exception e) { Console.WriteLine(e); }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.at = r.it.Current is WaitForSeconds w ? time + w.seconds : 0;
            r.endOfFrame = r.it.Current is WaitForEndOfFrame;
        }

        internal static List<T> Active<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in GameObject.all)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Call(b, message, arg);
        }

        // Messages are found by name, private ones included; an error is printed, as the engine
        // logs it, and the frame goes on.
        static void Call(MonoBehaviour b, string message, object arg)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        static void Purge()
        {
            foreach (GameObject go in GameObject.all)
                if (go.destroyed) go.transform.parent?.children.Remove(go.transform);
            GameObject.all.RemoveAll(go => go.destroyed);
            foreach (GameObject go in GameObject.all) go.components.RemoveAll(c => c.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Space = 32 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && Engine.Mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.MouseDown;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Hands on to Newtonsoft.Json, which fills public fields as the engine's parser does.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public static class Application
    {
        public static void Quit() { Engine.Quitting = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }
    }
}
