// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Routine }

        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal int yieldFrame;
        internal float resumeTime;
        internal Coroutine awaited;
        readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Runs the routine to its next yield and records what it waits for.
        internal void Step()
        {
            bool more = false;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); }
            if (done) return;
            if (!more) { Finish(); return; }
            object current = routine.Current;
            yieldFrame = Time.frameCount;
            wait = Wait.Frame;
            if (current is WaitForSeconds) { wait = Wait.Seconds; resumeTime = Time.time + ((WaitForSeconds)current).seconds; }
            else if (current is WaitForEndOfFrame) wait = Wait.EndOfFrame;
            else if (current is IEnumerator) current = owner.StartCoroutine((IEnumerator)current);
            if (current is Coroutine && !((Coroutine)current).done)
            {
                wait = Wait.Routine;
                awaited = (Coroutine)current;
                awaited.waiters.Add(this);
            }
        }

        void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
            foreach (Coroutine w in waiters)
                if (!w.done && w.awaited == this) { w.awaited = null; w.Step(); }
        }
    }
}
