using System;
using System.Collections.Generic;
using System.Threading;

namespace StateMachine
{
	/// <summary>
	/// Provides an executor that will execute the state machine in
	/// its own thread.  The user can stop and start this thread to
	/// stop and start the execution of the state machine.
	/// Most commonly, an application will start the asynchronous
	/// executor with its own main thread and then wait for the executor
	/// to complete.
	/// </summary>
	public class AsynchronousExecutor : StateMachineExecutor
	{
		OpenNETCF.Threading.EventWaitHandle eventQueued;
		OpenNETCF.Threading.EventWaitHandle exitRequested;
        OpenNETCF.Threading.EventWaitHandle[] handles = new OpenNETCF.Threading.EventWaitHandle[2];

        Thread runThread;

		object eventQueueSyncRoot;

		public AsynchronousExecutor()
		{
			// eventQueued is AutoReset, so one signal wakes the worker once; exitRequested is
			// ManualReset, so it stays set until Start resets it.
			eventQueued = new OpenNETCF.Threading.EventWaitHandle(false, OpenNETCF.Threading.EventResetMode.AutoReset);
			exitRequested = new OpenNETCF.Threading.EventWaitHandle(false, OpenNETCF.Threading.EventResetMode.ManualReset);
            handles[1] = eventQueued;
            // Index 0 is exit, so WaitAny reports exit first when both handles are signalled, and
            // the run loop only keeps going while it returns 1.
            handles[0] = exitRequested;
            eventQueueSyncRoot = ((System.Collections.ICollection)eventQueue).SyncRoot;
        }

		/// <summary>
		/// Provides an initializer for the asynchronous state machine executor.  This overridden version of the method accepts
		/// a thread name for creating the threads that run the state machine.
		/// </summary>
		/// <param name="threadName"></param>
		public void Start(string threadName)
		{
            // Events left from an earlier run are discarded and both signals are cleared before
            // the machines are initialised again.
            eventQueue.Clear();
			exitRequested.Reset();
            eventQueued.Reset();

		    base.Start();

			runThread = new Thread(RunThread);
			runThread.Name = threadName;
			runThread.Start();
		}

		public override void Start()
		{
			Start("ExecutorThread");
        }

		/// <summary>
		/// Allows the user to determine if an asynchronous executor is running.  This value is updated by the executor thread, so
		/// there may be a slight lag in the value that is reported if there is a race condition.  For example, a subscriber may get
		/// StepDone and then check this value.  However, this value won't change until after the StepDone has fired.
		/// </summary>
		public bool IsRunning
		{
			get
            {
                return runThread != null && isRunning;
			}
		}

        /// <summary>
        /// Triggers the asynchronous run thread to stop executing and blocks until the thread exits
        /// </summary>
		public override void Stop()
		{
			exitRequested.Set();
			// This throws after 15 seconds if the worker is still stepping; base.Stop is then
			// skipped and the machines stay active.
			if (!runThread.Join(15000)) throw new ApplicationException("Unable to stop the executor thread - timeout: 15s");

			base.Stop();
		}

        /// <summary>
        /// Triggers the asynchronous run thread to stop executing and provides access to the running thread join
        /// </summary>
		public void TriggerStop()
		{
			exitRequested.Set();
		}

        /// <summary>
        /// Provides access to the running thread join
        /// </summary>
        /// <returns></returns>
		public bool WaitForStop()
		{
			return runThread.Join(3000);
		}

		public void Abort()
		{
			exitRequested.Set();
			runThread.Abort();
			if (!runThread.Join(10000)) throw new ApplicationException("Unable to abort the executor thread");

			base.Stop();
		}

		public void QueueEvent(string triggerEventName)
		{
            if (environment.Events.ContainsKey(triggerEventName))
            {
                QueueEvent(environment.Events[triggerEventName]);
            }
            else
            {
                // Lookup order is the primary environment, then added environments in order, then
                // an ad hoc event matched by name.
                foreach (StateMachineEnvironment env in environments)
                {
                    if (env.Events.ContainsKey(triggerEventName))
                    {
                        QueueEvent(env.Events[triggerEventName]);
                        return;
                    }
                }

                TriggerEvent triggerEvent = new TriggerEvent(triggerEventName);
                triggerEvent.UseNameEquality = true;
                QueueEvent(triggerEvent);
            }
		}

        public override void QueueEvent(TriggerEventArgs triggerEventArgs)
        {
            lock (eventQueueSyncRoot)
            {
                base.QueueEvent(triggerEventArgs);
            }

            // The signal is set outside the lock, so the worker can be woken once more and find
            // nothing new beyond what it already drained.
            eventQueued.Set();
        }

		public override void QueueEvent(TriggerEvent triggerEvent)
		{
            TriggerEventArgs e = new TriggerEventArgs(null, triggerEvent);
            QueueEvent(e);
        }

		/// <summary>
		/// Executes on the run thread.  User should use Start and Stop to manage this thread.
		/// </summary>
        public void RunThread()
        {
            try
            {
				while (OpenNETCF.Threading.EventWaitHandle.WaitAny(handles, -1, false) == 1)
				{
					int eventCount = 0;
					lock (eventQueueSyncRoot)
					{
						// Only the events present at this point are processed in this pass. Events
						// queued while stepping set the signal again and are handled on the next
						// wake-up.
						eventCount = eventQueue.Count;
					}

					for (int i = 0; i < eventCount; i++)
					{
						TriggerEventArgs triggerEventArgs = null;
						lock (eventQueueSyncRoot)
						{
							triggerEventArgs = eventQueue.Dequeue();
						}
						Step(triggerEventArgs);
						// OnTriggered runs after the step completes, on the worker thread.
						triggerEventArgs.TriggerEvent.OnTriggered(triggerEventArgs.State);
					}
				}
			}

			catch (ThreadAbortException)
			{
			}
		}
	}
}
