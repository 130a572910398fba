using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Org.Mentalis.Security
{
    // Provides a way to immediately return from an asynchrnous operation and continue with the remainder of the execution flow
    //   by invoking an asynchronous method that will itself wait for the execution of the remainder of the flow to complete,
    //   without introducing high-level contention for locks and without allowing other tasks to be scheduled before the
    //   remainder of work is done. This is achieved by executing the actions to be invoked asynchronously sequentially on the thread pool.
    internal sealed class ThreadPoolQueueWorker
    {
        /// <summary>
        /// Shared with the worker loop; every read or write of the queue and the running flag
        /// happens under a lock on this object.
        /// </summary>
        private readonly Queue<Action> _ActionQueue = new Queue<Action>();
        private bool _ActionQueueThreadIsRunning;

        /// <summary>
        /// Runs queued actions one by one until the queue is empty, so at most one loop runs at a
        /// time and actions never overlap.
        /// </summary>
        private void _ActionQueueThread(object state)
        {
            for (;;) {
                Action action;
                lock (_ActionQueue) {
                    if (_ActionQueue.Count == 0) {
                        _ActionQueue.TrimExcess();
                        // Clearing the flag inside the same lock as the empty check lets the next
                        // EnqueueAction start a fresh loop without losing an action.
                        _ActionQueueThreadIsRunning = false;
                        // Wakes WaitForCompletion callers, which wait on this flag.
                        Monitor.PulseAll(_ActionQueue);
                        break;
                    }
                    action = _ActionQueue.Dequeue();
                }
                try {
                    action();
                } catch(Exception e) {
                    Trace.TraceError(e.ToString());
                }
            }
        }

        public void EnqueueAction(Action action)
        {
            lock(_ActionQueue) {
                _ActionQueue.Enqueue(action);
                if (!_ActionQueueThreadIsRunning) {
                    _ActionQueueThreadIsRunning = true;
                    try {
                        ThreadPool.QueueUserWorkItem(_ActionQueueThread);
                    } catch {
                        _ActionQueueThreadIsRunning = false;
                        Monitor.PulseAll(_ActionQueue);
                        throw;
                    }
                }
            }
        }

        public void ClearPendingActions()
        {
            lock(_ActionQueue) {
                // Only pending actions are dropped; one already running still finishes.
                _ActionQueue.Clear();
            }
        }

        public void WaitForCompletion()
        {
            lock(_ActionQueue) {
                for (;;) {
                    if (_ActionQueue.Count == 0 && !_ActionQueueThreadIsRunning)
                        break;
                    Monitor.Wait(_ActionQueue);
                }
            }
        }
    }
}
