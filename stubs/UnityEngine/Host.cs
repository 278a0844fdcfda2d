// Plain stand-in for the Unity engine: the player loop (Host, not a Unity API), Time and Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>What the scene holds: every object, behaviour, coroutine and pending destroy.</summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> PendingDestroys = new List<(Object, float)>();

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in Coroutines.ToArray())
                if (endOfFrame ? !c.Done && c.Kind == Coroutine.Wait.EndOfFrame : c.Ready) c.Step();
            Coroutines.RemoveAll(c => c.Done);
        }

        internal static void ProcessDestroys()
        {
            while (true)
            {
                var due = PendingDestroys.Where(p => p.at <= Time.time).ToList();
                if (due.Count == 0) return;
                PendingDestroys.RemoveAll(p => p.at <= Time.time);
                foreach (var (obj, _) in due) Object.DestroyImmediate(obj);
            }
        }

        static IEnumerable<MonoBehaviour> Live() => Behaviours.ToArray().Where(b => !b._destroyed && b._awoken && b.isActiveAndEnabled);

        internal static void Update(string message)
        {
            foreach (var b in Live())
            {
                if (b._destroyed || !b.isActiveAndEnabled) continue;
                if (!b._started) b.RunStart();
                if (!b._destroyed && b.isActiveAndEnabled) Messages.Call(b, message);
            }
        }

        internal static void Starts()
        {
            foreach (var b in Live()) if (!b._started) b.RunStart();
        }
    }

    /// <summary>
    /// Host-only entry (not a Unity API): runs frames of the player loop, feeds input and NGUI events.
    /// Frame order: time and input advance; pending Starts; FixedUpdate and rigidbodies; triggers;
    /// Update; coroutines; LateUpdate; end-of-frame coroutines; pending destroys.
    /// </summary>
    public static class Host
    {
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Exceptions thrown by game code during messages and coroutines (each also logged).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Reset()
        {
            foreach (var go in Scene.Objects.ToArray()) { foreach (var c in go.Components) c._destroyed = true; go._destroyed = true; }
            Scene.Objects.Clear();
            Scene.Behaviours.Clear();
            Scene.Coroutines.Clear();
            Scene.PendingDestroys.Clear();
            Physics.Reset();
            Resources.ClearCache();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            Errors.Clear();
        }

        public static void Frame(float dt = 0.02f)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            Scene.Starts();
            Scene.Update("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Scene.Update("Update");
            Scene.RunCoroutines(false);
            Scene.Update("LateUpdate");
            Scene.RunCoroutines(true);
            Scene.ProcessDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++) Frame(dt);
        }

        public static void HoldKey(KeyCode key) => Input.Hold(key);
        public static void ReleaseKey(KeyCode key) => Input.Release(key);
        /// <summary>The key is down during the next frame (GetKeyDown true), then released.</summary>
        public static void PressKey(KeyCode key) => Input.Press(key);

        // NGUI events, sent the way NGUI's UICamera sends them.
        public static void Click(GameObject go) => go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        public static void Press(GameObject go, bool pressed) => go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        public static void DragStart(GameObject go) => go.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
        public static void Drag(GameObject go, Vector2 delta) => go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        public static void DragEnd(GameObject go) => go.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
        public static void Drop(GameObject target, GameObject dragged) => target.SendMessage("OnDrop", dragged, SendMessageOptions.DontRequireReceiver);
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = time = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> NextDown = new HashSet<KeyCode>(), NextUp = new HashSet<KeyCode>(), Pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Up.Contains(key);

        internal static void Hold(KeyCode key) { if (!Held.Contains(key)) NextDown.Add(key); NextUp.Remove(key); Pressed.Remove(key); }
        internal static void Release(KeyCode key) { if (Held.Contains(key) || NextDown.Contains(key)) NextUp.Add(key); }
        internal static void Press(KeyCode key) { Hold(key); Pressed.Add(key); }

        internal static void BeginFrame()
        {
            Down.Clear(); Up.Clear();
            foreach (var k in NextDown) { Held.Add(k); Down.Add(k); }
            foreach (var k in NextUp) if (!NextDown.Contains(k)) { Held.Remove(k); Up.Add(k); }
            NextDown.Clear(); NextUp.Clear();
        }

        internal static void EndFrame()
        {
            foreach (var k in Pressed) NextUp.Add(k);
            Pressed.Clear();
        }

        internal static void Reset()
        {
            Held.Clear(); Down.Clear(); Up.Clear(); NextDown.Clear(); NextUp.Clear(); Pressed.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
