// Stand-in for the Unity engine: one scene of GameObjects and its frame loop, driven by the host (the
// example). It draws nothing: the GUI calls of a frame are recorded in Shown for the host to print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which stops a GameObject's coroutines when the object is deactivated,
    /// coroutines here keep running whatever their owner's activeSelf is.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static readonly List<string> Shown = new List<string>();
        public static readonly List<Texture> Textures = new List<Texture>();  // made and not yet destroyed
        public static Action<int> LevelBuilder;
        public static Action<string> Log = Console.WriteLine;
        public static bool Quit;

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static float scroll;
        internal static string click;
        internal static int frame;
        internal static int? levelToLoad;

        public static void Reset()
        {
            Scene.Clear();
            coroutines.Clear();
            destroyed.Clear();
            Textures.Clear();
            ClearInput();
            levelToLoad = null;
            Quit = false;
            Time.time = 0f;
            Application.loadedLevel = 0;
        }

        public static void Press(string key) { keys.Add(key.ToLowerInvariant()); }
        public static void PressButton(string button) { buttons.Add(button); }
        public static void Scroll(float amount) { scroll = amount; }
        public static void Click(string caption) { click = caption; }

        // True while a level waits to load, a behaviour waits for its Start or a coroutine for a download.
        public static bool Busy
        {
            get
            {
                return levelToLoad != null || Behaviours().Any(b => !b.started)
                    || coroutines.Any(c => c.wait is WWW || c.wait is Coroutine);
            }
        }

        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                if (b.Call("Start", null) is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in behaviours)
                b.Call("Update", null);
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.lastFrame < frame && c.Ready)
                    c.Advance();
            Shown.Clear();
            GUI.enabled = true;
            GUI.color = Color.white;
            // OnGUI runs once a frame here, while Unity may call it several times a frame, once
            // for each GUI event.
            foreach (MonoBehaviour b in Behaviours())
                b.Call("OnGUI", null);
            foreach (GameObject g in destroyed)
            {
                // Only the object itself leaves the scene: its children stay in Scene, whereas
                // Unity destroys a GameObject's children with it.
                Scene.Remove(g);
                g.transform.parent = null;
                coroutines.RemoveAll(c => c.owner.gameObject == g);
            }
            destroyed.Clear();
            ClearInput();
            Time.time += Time.deltaTime;
            if (levelToLoad is int level)
            {
                levelToLoad = null;
                Scene.Clear();
                coroutines.Clear();
                Application.loadedLevel = level;
                LevelBuilder?.Invoke(level);
            }
        }

        internal static void Show(string text)
        {
            Shown.Add(text);
        }

        internal static bool Clicked(string caption, Texture image)
        {
            caption = caption?.Trim();
            Show("[" + string.Join(" | ", new[] { caption, image?.name }.Where(s => !string.IsNullOrEmpty(s))) + "]");
            if (!GUI.enabled || click == null || (click != caption && click != image?.name))
                return false;
            click = null;
            return true;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void ClearInput()
        {
            keys.Clear();
            buttons.Clear();
            scroll = 0f;
            click = null;
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal object wait;
        internal bool done;
        internal int lastFrame;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            this.routine = routine;
            this.owner = owner;
        }

        internal bool Ready
        {
            get
            {
                if (wait is WWW www)
                    return www.isDone;
                if (wait is WaitForSeconds seconds)
                    return Time.time >= seconds.until;
                return !(wait is Coroutine inner) || inner.done;
            }
        }

        // Runs the routine up to its next yield; what it yields is what it waits on.
        internal void Advance()
        {
            lastFrame = Engine.frame;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Log("Error in coroutine: " + e.Message);
                more = false;
            }
            if (more)
                wait = routine.Current;
            else
            {
                done = true;
                Engine.coroutines.Remove(this);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float until;

        /// <summary>
        /// The wait counts from when this object is made, not from the yield as in Unity, so the
        /// two agree only when it is made in the yield statement.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }
}
