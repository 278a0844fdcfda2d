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
        internal static readonly List<Object> PendingDestroys = new List<Object>();

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in Coroutines.ToArray())
                if (endOfFrame ? !c.Done && c.Kind == Coroutine.Wait.EndOfFrame : c.Ready) c.Step();
            Coroutines.RemoveAll(c => c.Done);
        }

        internal static void ProcessDestroys()
        {
            // an OnDestroy may destroy more
            while (PendingDestroys.Count > 0)
            {
                var due = PendingDestroys.ToArray();
                PendingDestroys.Clear();
                foreach (var obj in due) Object.DestroyImmediate(obj);
            }
        }

        static IEnumerable<MonoBehaviour> Live() => Behaviours.ToArray().Where(b => !b._destroyed && b._awoken && b.isActiveAndEnabled);

        internal static void Update(string message)
        {
            foreach (var b in Live())
            {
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
        internal static readonly string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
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
            // FixedUpdate runs exactly once per frame here, and physics steps by the frame's own
            // deltaTime. Unity instead runs FixedUpdate and its physics step zero or more times
            // per frame, at a fixed timestep that does not depend on the frame length.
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
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = time = 0;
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

        internal static void Hold(KeyCode key) { if (!Held.Contains(key) || NextUp.Contains(key)) NextDown.Add(key); NextUp.Remove(key); Pressed.Remove(key); }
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

    /// <summary>The keys the game reads, with Unity's values.</summary>
    public enum KeyCode
    {
        Space = 32, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5,
        A = 97, C = 99, D, E, F, H = 104, I, M = 109, R = 114, S, W = 119,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304
    }
}
