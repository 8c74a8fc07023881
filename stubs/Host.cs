// The host's own calls, which Unity has no name for: the start and the tests do the engine's
// part with them (reset the world, run frames, feed input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static double fixedTime;
        static int frameCount;

        // All objects gone, time 0, timeScale 1, input clear; the active scene is named scene.
        public static void Reset(string scene = "")
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            Time.now = Time.sinceLoad = fixedTime = 0;
            Time.timeScale = 1f;
            SceneManager.active = scene;
            SceneManager.pending = null;
            Input.keys.Clear();
            Input.buttons.Clear();
            Input.axes.Clear();
            Advertisement.ready.Clear();
        }

        public static void Press(KeyCode key) => Input.keys.Add(key);
        public static void Click(int button) => Input.buttons.Add(button);
        public static void Axis(string axisName, float value) => Input.axes[axisName] = value;

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-3); i > 0; i--) Frame(dt);
        }

        // One frame of dt seconds of real time: Start, FixedUpdate per fixed step, Update,
        // coroutines, LateUpdate, then a scene load that was asked for.
        public static void Frame(float dt = 0.02f)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.sinceLoad += Time.deltaTime;
            foreach (var d in doomed.Where(d => d.at <= Time.now + 1e-5).ToList())
            {
                doomed.Remove(d);
                Remove(d.obj);
            }
            Send("Start");
            for (fixedTime += Time.deltaTime; fixedTime + 1e-5 >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                Send("FixedUpdate");
            Send("Update");
            foreach (Routine r in routines.ToList())
                if (r.owner.gameObject.destroyed || r.frame < frameCount && r.wake <= Time.now + 1e-5 && !Step(r))
                    routines.Remove(r);
            Send("LateUpdate");
            if (SceneManager.pending != null)
            {
                objects.Where(g => g.transform.parent == null && !g.keep).ToList().ForEach(Remove);
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
                Time.sinceLoad = 0;
            }
            Input.keys.Clear();
            Input.buttons.Clear();
        }

        static void Send(string message)
        {
            foreach (GameObject g in objects.ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (!g.destroyed && g.activeInHierarchy && b.enabled && b.started != (message == "Start"))
                    {
                        b.started = true;
                        Call(b, message, null);
                    }
        }

        // Calls a method by name, private too, as Unity calls its messages; an exception is logged.
        internal static object Call(MonoBehaviour b, string method, object value)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Step(Routine r)
        {
            try { if (!r.body.MoveNext()) return false; }
            catch (Exception e) { Debug.Log(e); return false; }
            r.frame = frameCount;
            // Any other yielded value, a nested coroutine too, waits only one frame here, while
            // Unity waits for a yielded coroutine to finish.
            r.wake = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            return true;
        }

        internal static void Destroy(GameObject obj, float t) => doomed.Add((obj, Time.now + t));

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.Attach(null);
        }
    }
}
