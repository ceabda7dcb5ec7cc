// Stand-in for the Unity player loop: registered scenes, frames, messages, coroutines and contacts reported by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float until; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int frame;
        internal static int pendingLoad = -1;
        public static int loaded = -1;
        public static bool quit;

        public static string SceneName => loaded < 0 ? "" : scenes[loaded].name;

        // A new program: nothing kept, no scenes, time at zero.
        public static void Reset()
        {
            roots.Clear(); doomed.Clear(); routines.Clear(); scenes.Clear();
            frame = 0; Time.time = 0; pendingLoad = loaded = -1; quit = false;
            Input.mouseDown = Input.mouseUp = Input.mouseHeld = false; Input.keyDown = null;
        }

        public static void Register(string name, Action build) => scenes.Add((name, build));

        // Keeps an object out of the scene, as a prefab: Find does not see it and it gets no messages.
        public static GameObject Prefab(GameObject g)
        {
            roots.Remove(g);
            return g;
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--) stack.Push(g.transform.children[i].gameObject);
            }
        }

        public static void Frame()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            var live = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live) StartOnce(b);
            foreach (var b in live)
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                // Only a destroyed owner ends a coroutine here; Unity also stops coroutines when
                // the object is deactivated.
                if (r.owner.destroyed) routines.Remove(r);
                else if (frame >= r.frame && Time.time >= r.until - 0.0001f && !Step(r)) routines.Remove(r);
            }
            Input.mouseDown = Input.mouseUp = false;
            Input.keyDown = null;
            foreach (var g in doomed.ToList()) Kill(g);
            doomed.Clear();
            if (pendingLoad >= 0) Load();
        }

        static void Load()
        {
            foreach (var g in roots.ToList())
                if (!g.kept) Kill(g);
            loaded = pendingLoad;
            pendingLoad = -1;
            scenes[loaded].build();
            foreach (var g in roots.ToList()) Awaken(g);
        }

        /// <summary>
        /// Sends no OnDestroy to the removed components, unlike Unity.
        /// </summary>
        static void Kill(GameObject g)
        {
            if (g.dead) return;
            if (g.transform.parent is null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
            foreach (var o in new[] { g }.Concat(Descendants(g))) o.dead = true;
        }

        static IEnumerable<GameObject> Descendants(GameObject g) =>
            g.transform.children.SelectMany(c => new[] { c.gameObject }.Concat(Descendants(c.gameObject)));

        // Awake for each component of an active object entering the scene.
        internal static void Awaken(GameObject g)
        {
            var root = g;
            while (root.transform.parent != null) root = root.transform.parent.gameObject;
            if (!g.activeInHierarchy || !roots.Contains(root)) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            foreach (var c in g.transform.children.ToList()) Awaken(c.gameObject);
        }

        static void StartOnce(MonoBehaviour b)
        {
            if (!b.started && b.enabled && !b.destroyed) { b.started = true; Send(b, "Start"); }
        }

        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            r.frame = frame + 1;
            // WaitForEndOfFrame resumes on the next frame here, unlike Unity, which resumes at the
            // end of the same frame.
            r.until = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        // The host reports that a touches b (both started first): triggers when either collider is a trigger, else collisions.
        public static void Contact(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (ca is null || cb is null || !ca.enabled || !cb.enabled || a.dead || b.dead) return;
            bool trigger = ca.isTrigger || cb.isTrigger;
            foreach (var s in a.components.Concat(b.components).OfType<MonoBehaviour>().ToList()) StartOnce(s);
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var s in self.components.OfType<MonoBehaviour>().ToList())
                    if (trigger) Send(s, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
                    else Send(s, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }
}
