// Plain stand-in for the Unity engine: MonoBehaviour (messages by name, lifecycle) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _started;
        [NonSerialized] bool _enableSent;

        public MonoBehaviour() => Scene.Behaviours.Add(this);

        internal void Activated()
        {
            if (!_awoken)
            {
                _awoken = true;
                Messages.Call(this, "Awake");
            }
            if (!_enableSent && isActiveAndEnabled && !_destroyed)
            {
                _enableSent = true;
                Messages.Call(this, "OnEnable");
            }
        }

        internal void Deactivated()
        {
            StopAllCoroutines();
            if (!_enableSent) return;
            _enableSent = false;
            Messages.Call(this, "OnDisable");
        }

        internal void Destroying()
        {
            Deactivated();
            if (_awoken) Messages.Call(this, "OnDestroy");
            Scene.Behaviours.Remove(this);
        }

        /// <summary>Start once, just before the first Update; a Start returning IEnumerator runs as a coroutine.</summary>
        internal void RunStart()
        {
            _started = true;
            if (Messages.Call(this, "Start") is IEnumerator routine) StartCoroutine(routine);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Scene.Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Scene.Coroutines) if (c.Owner == (object)this && c.Routine == routine) c.Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Scene.Coroutines) if (c.Owner == (object)this) c.Done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>A running coroutine: a stack of nested enumerators and what it waits for.</summary>
    public sealed class Coroutine
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame }

        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool Done;
        internal Wait Kind;
        int _resumeFrame;
        float _resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
            _stack.Push(routine);
        }

        internal bool Ready => !Done && (Kind == Wait.NextFrame && Time.frameCount >= _resumeFrame
            || Kind == Wait.Seconds && Time.frameCount >= _resumeFrame && Time.time >= _resumeTime);

        internal void Step()
        {
            while (!Done)
            {
                var top = _stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Done = true; return; }
                if (Done) return;
                if (!moved)
                {
                    _stack.Pop();
                    if (_stack.Count > 0) continue;
                    Done = true;
                    return;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        Kind = Wait.Seconds; _resumeTime = Time.time + w.Seconds; _resumeFrame = Time.frameCount + 1; return;
                    case WaitForEndOfFrame _:
                        Kind = Wait.EndOfFrame; return;
                    case IEnumerator nested:
                        _stack.Push(nested); continue;
                    // Any other yielded value, a Coroutine returned by StartCoroutine included,
                    // only waits one frame here, whereas Unity makes a yielded Coroutine wait
                    // until that coroutine has finished.
                    default:
                        Kind = Wait.NextFrame; _resumeFrame = Time.frameCount + 1; return;
                }
            }
        }
    }
}
