// Stand-in for the Unity engine: coroutine handle and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal CoroutineWait wait;
        internal float resumeTime;
        internal Coroutine waitCoroutine;
        internal AsyncOperation waitOperation;
        internal bool finished;
        internal int waitFrame;

        internal Coroutine()
        {
        }

        internal void Stop()
        {
            finished = true;
            stack.Clear();
        }
    }

    internal enum CoroutineWait
    {
        NextFrame,
        Seconds,
        FixedUpdate,
        EndOfFrame,
        Coroutine,
        Operation
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float endTime = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (endTime < 0f)
                {
                    // Time.realtimeSinceStartup here advances only in BeginFrame, so this wait
                    // ends at the first frame after the summed frame deltas pass the end time, not
                    // by wall clock as in Unity.
                    endTime = Time.realtimeSinceStartup + waitTime;
                }
                bool waiting = Time.realtimeSinceStartup < endTime;
                if (!waiting)
                {
                    endTime = -1f;
                }
                return waiting;
            }
        }

        public override void Reset()
        {
            endTime = -1f;
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => predicate();
    }
}
