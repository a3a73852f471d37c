// Stand-in for the Unity engine's player loop: what the engine does between the scripts, for the
// program that plays the engine's part. It keeps the scene, sets each frame's input, runs the
// scripts' messages frame by frame and stands in for the physics engine when two bodies touch.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Every object of the scene, in the order it was made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();

        // The input of the next frame; it holds for that whole frame and then clears.
        public static string KeyUp;
        public static bool MouseDown, MouseUp, PointerOverUI;
        public static Vector3 MousePosition;
        public static Touch[] Touches = new Touch[0];

        static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        static float time;

        /// <summary>Drops the scene, its coroutines and the input, for a new one.</summary>
        public static void Clear()
        {
            Objects.Clear();
            coroutines.Clear();
            time = 0f;
            ClearInput();
        }

        /// <summary>
        /// One frame: Awake, then Start, for each script that is active in the hierarchy and has
        /// not had them; then FixedUpdate and Update for the active scripts; then the coroutines
        /// that are due. The frame lasts 1/targetFrameRate seconds of game time.
        /// </summary>
        public static void RunFrame()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (var o in Objects.ToArray())
                foreach (var c in o.Components)
                    if (c is MonoBehaviour script) scripts.Add(script);
            foreach (var s in scripts)
                if (!s.awoken && s.gameObject.activeInHierarchy) { s.awoken = true; Send(s, "Awake"); }
            foreach (var s in scripts)
                if (!s.started && s.gameObject.activeInHierarchy) { s.started = true; Send(s, "Start"); }
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var s in scripts)
                    if (s.started && s.gameObject.activeInHierarchy) Send(s, name);
            foreach (var (routine, resumeAt) in coroutines.ToArray())
                if (time >= resumeAt)
                {
                    coroutines.Remove((routine, resumeAt));
                    StartCoroutine(routine);
                }
            time += 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            ClearInput();
        }

        /// <summary>
        /// The two objects touch: each one's scripts get OnCollisionEnter with the other. As in the
        /// engine, nothing touches unless both are active in the hierarchy; false says so.
        /// </summary>
        public static bool Contact(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy) return false;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var c in self.Components)
                    if (c is MonoBehaviour s) Send(s, "OnCollisionEnter", new Collision(other));
            return true;
        }

        /// <summary>Runs the routine up to its next yield; a WaitForSeconds resumes it once that time has passed.</summary>
        internal static void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
        }

        /// <summary>The script's own method of that name, public or not, or null.</summary>
        internal static MethodInfo Message(System.Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out var method))
                messages[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        static void Send(MonoBehaviour script, string message, params object[] arguments) =>
            Message(script.GetType(), message)?.Invoke(script, arguments.Length == 0 ? null : arguments);

        static void ClearInput()
        {
            KeyUp = null;
            MouseDown = MouseUp = PointerOverUI = false;
            MousePosition = Vector3.zero;
            Touches = new Touch[0];
        }
    }
}
