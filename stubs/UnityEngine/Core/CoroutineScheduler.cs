// Stand-in for the Unity engine: runs coroutines over the frames of EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class CoroutineScheduler
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running)
            {
                if (c.owner == (object)owner && !c.finished && match(c))
                {
                    c.Stop();
                }
            }
        }

        public static void Resume(CoroutineWait phase)
        {
            Coroutine[] snapshot = running.ToArray();
            foreach (Coroutine c in snapshot)
            {
                if (c.finished)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.Stop();
                    continue;
                }
                if (IsReady(c, phase))
                {
                    Advance(c);
                }
            }
            running.RemoveAll(c => c.finished);
        }

        static bool IsReady(Coroutine c, CoroutineWait phase)
        {
            bool later = Time.frameCount > c.waitFrame;
            switch (c.wait)
            {
                case CoroutineWait.NextFrame:
                    return phase == CoroutineWait.NextFrame && later;
                case CoroutineWait.Seconds:
                    return phase == CoroutineWait.NextFrame && later && Time.time >= c.resumeTime;
                case CoroutineWait.FixedUpdate:
                    return phase == CoroutineWait.FixedUpdate;
                case CoroutineWait.EndOfFrame:
                    return phase == CoroutineWait.EndOfFrame;
                case CoroutineWait.Coroutine:
                    return phase == CoroutineWait.NextFrame && (c.waitCoroutine == null || c.waitCoroutine.finished);
                case CoroutineWait.Operation:
                    return phase == CoroutineWait.NextFrame && (c.waitOperation == null || c.waitOperation.isDone);
                default:
                    return false;
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.finished)
            {
                if (c.stack.Count == 0)
                {
                    c.finished = true;
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.owner);
                    c.Stop();
                    return;
                }
                if (c.finished)
                {
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                c.waitFrame = Time.frameCount;
                switch (y)
                {
                    case null:
                        c.wait = CoroutineWait.NextFrame;
                        return;
                    case WaitForSeconds ws:
                        c.wait = CoroutineWait.Seconds;
                        c.resumeTime = Time.time + ws.seconds;
                        return;
                    case WaitForFixedUpdate _:
                        c.wait = CoroutineWait.FixedUpdate;
                        return;
                    case WaitForEndOfFrame _:
                        c.wait = CoroutineWait.EndOfFrame;
                        return;
                    case Coroutine other:
                        c.wait = CoroutineWait.Coroutine;
                        c.waitCoroutine = other;
                        return;
                    case AsyncOperation op:
                        c.wait = CoroutineWait.Operation;
                        c.waitOperation = op;
                        return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    default:
                        c.wait = CoroutineWait.NextFrame;
                        return;
                }
            }
        }
    }
}
