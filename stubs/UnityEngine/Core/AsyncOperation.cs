// Stand-in for the Unity engine: AsyncOperation (finished by whoever started it, over frames).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        bool done;
        Action<AsyncOperation> completedHandlers;

        public bool isDone => done;
        public float progress => done ? 1f : progressValue;
        /// <summary>
        /// Ignored here, while Unity holds progress at 0.9 while it is false.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (done)
                {
                    value?.Invoke(this);
                }
                else
                {
                    completedHandlers += value;
                }
            }
            remove { completedHandlers -= value; }
        }

        internal void Complete()
        {
            if (done)
            {
                return;
            }
            done = true;
            progressValue = 1f;
            Action<AsyncOperation> handlers = completedHandlers;
            completedHandlers = null;
            handlers?.Invoke(this);
        }
    }
}
