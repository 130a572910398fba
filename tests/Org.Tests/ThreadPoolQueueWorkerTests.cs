/*
 * Checks ThreadPoolQueueWorker's ordering rules. Queued actions run one at a time in the order
 * they were added, ClearPendingActions drops queued actions that have not started while the
 * running one finishes, and an action that throws does not stop the ones after it. Each test calls
 * WaitForCompletion before asserting, so the checks read results only after the work ends.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Org.Mentalis.Security;
using Xunit;

namespace Org.Tests
{
	// Ordered background work.
	public class ThreadPoolQueueWorkerTests
	{
		[Fact]
		public void RunsQueuedActionsOneAtATimeInQueueOrder()
		{
			ThreadPoolQueueWorker loWorker = new ThreadPoolQueueWorker();
			List<int> lsDone = new List<int>();
			int lnRunning = 0, lnMostRunning = 0;
			for (int i = 0; i < 50; i++)
			{
				// The copy gives each closure its own index, because the for variable is shared
				// across iterations.
				int n = i;
				loWorker.EnqueueAction(() =>
				{
					// lnRunning counts actions in flight, and its peak stays 1 only if no two
					// actions overlap. The sleep widens the window in which an overlap would show.
					lnMostRunning = Math.Max(lnMostRunning, Interlocked.Increment(ref lnRunning));
					Thread.Sleep(1);
					lsDone.Add(n);
					Interlocked.Decrement(ref lnRunning);
				});
			}
			loWorker.WaitForCompletion();

			Assert.Equal(50, lsDone.Count);
			for (int i = 0; i < 50; i++)
				Assert.Equal(i, lsDone[i]);
			Assert.Equal(1, lnMostRunning);
		}

		[Fact]
		public void ClearPendingActionsDropsActionsNotYetStarted()
		{
			ThreadPoolQueueWorker loWorker = new ThreadPoolQueueWorker();
			ManualResetEventSlim loStarted = new ManualResetEventSlim(), loRelease = new ManualResetEventSlim();
			bool lbFirstDone = false, lbPendingRan = false;
			// The first action signals that it started, then blocks until released, so the second
			// action is still queued when ClearPendingActions runs.
			loWorker.EnqueueAction(() => { loStarted.Set(); loRelease.Wait(); lbFirstDone = true; });
			loWorker.EnqueueAction(() => lbPendingRan = true);
			// The 5-second timeout makes a worker that never starts fail the test instead of
			// hanging it.
			Assert.True(loStarted.Wait(5000));

			loWorker.ClearPendingActions();
			loRelease.Set();
			loWorker.WaitForCompletion();

			Assert.True(lbFirstDone);
			Assert.False(lbPendingRan);
		}

		[Fact]
		public void AnActionThatThrowsDoesNotStopTheNext()
		{
			ThreadPoolQueueWorker loWorker = new ThreadPoolQueueWorker();
			bool lbNextRan = false;
			loWorker.EnqueueAction(() => { throw new InvalidOperationException("fails on purpose"); });
			loWorker.EnqueueAction(() => lbNextRan = true);
			loWorker.WaitForCompletion();

			Assert.True(lbNextRan);
		}
	}
}
