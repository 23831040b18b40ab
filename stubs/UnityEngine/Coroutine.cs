// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): a running
// iterator, resumed by EngineLoop on the frame and phase its current yield asks for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            stack.Push(routine);
        }

        internal IEnumerator Root { get; }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        bool Ready(EngineLoop.Phase phase)
        {
            switch (waitingFor)
            {
                case null: return phase == EngineLoop.Phase.Frame;
                case WaitForEndOfFrame _: return phase == EngineLoop.Phase.EndOfFrame;
                case WaitForSeconds _: return phase == EngineLoop.Phase.Frame && Time.time >= resumeAt;
                case Coroutine other: return phase == EngineLoop.Phase.Frame && other.done;
                case AsyncOperation op: return phase == EngineLoop.Phase.Frame && op.isDone;
                // Any other yielded object resumes on the next Frame phase here. That includes
                // WaitForFixedUpdate, unlike Unity, which resumes it after the next FixedUpdate
                // step.
                default: return phase == EngineLoop.Phase.Frame;
            }
        }

        /// <summary>Runs the iterator to its next yield if its wait is over in this phase.</summary>
        internal void Step(EngineLoop.Phase phase)
        {
            if (done) return;
            if (phase != EngineLoop.Phase.Immediate && !Ready(phase)) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                // The routine may have stopped itself (its object deactivated or destroyed).
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float start = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (start < 0f) start = Time.realtimeSinceStartup;
                return Time.realtimeSinceStartup < start + waitTime;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is only ever 0 or 1 in this stub, unlike Unity, which reports values in between
        /// and holds at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}
