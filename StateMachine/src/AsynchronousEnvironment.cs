/*
 * Runs queued commands on one dedicated worker thread. Producers call AppendCommand, which
 * enqueues a CommandItem under the queue's lock and signals an auto-reset event. CommandThread
 * waits on that event and an exit event, drains the queue and hands each item to OnCommand, which
 * skips cancelled commands and otherwise calls Command.Run. Start must come before appending,
 * since it clears the queue and creates the thread; Stop sets the exit event, flags queued
 * cancellable commands as cancelled and joins the thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using OpenNETCF.Threading;
using EventWaitHandle = OpenNETCF.Threading.EventWaitHandle;
using EventResetMode = OpenNETCF.Threading.EventResetMode;

namespace StateMachine
{
    public class AsynchronousEnvironment : StateMachineEnvironment
    {
        Queue<CommandItem> commandQueue = new Queue<CommandItem>();
        object commandQueueSyncRoot;
        protected Thread commandThread;
        protected bool isRunning;
        /// <summary>
        /// Shared by every instance, so command IDs are unique across all environments until they
        /// wrap.
        /// </summary>
        static protected int currentCommandID = 1;

        private EventWaitHandle commandQueuedEvent;
        private EventWaitHandle exitThreadRequested;
        /// <summary>
        /// Index 0 is the exit event and index 1 the command event; the switch in CommandThread
        /// relies on this order.
        /// </summary>
        private EventWaitHandle[] eventHandles = new EventWaitHandle[2];

        /// <summary>
        /// Increments before returning, so the first ID handed out is 2; once the counter passes
        /// int.MaxValue - 1000 it restarts at 1 and returns 1.
        /// </summary>
        public static int NextCommandID
        {
            get
            {
                AsynchronousEnvironment.currentCommandID++;
                if (AsynchronousEnvironment.currentCommandID > int.MaxValue - 1000)
                    AsynchronousEnvironment.currentCommandID = 1;
                return AsynchronousEnvironment.currentCommandID;
            }
        }

        public AsynchronousEnvironment()
        {
            this.commandQueueSyncRoot = ((ICollection)this.commandQueue).SyncRoot;
            this.commandQueuedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Manual reset keeps the exit request signalled until the next Start, so every later
            // wait sees it.
            this.exitThreadRequested = new EventWaitHandle(false, EventResetMode.ManualReset);
            this.eventHandles[0] = this.exitThreadRequested;
            this.eventHandles[1] = this.commandQueuedEvent;
        }

        public void AppendCommand(Command command, TriggerEvent sourceEvent)
        {
            lock (this.commandQueueSyncRoot)
            {
                // Clearing the flag here means a command cancelled earlier runs again when
                // re-queued; because the flag lives on the Command, cancelling affects every
                // queued item that shares it.
                command.CancellationRequested = false;
                CommandItem commandItem = new CommandItem();
                commandItem.Command = command;
                commandItem.ID = AsynchronousEnvironment.NextCommandID;
                commandItem.SourceEvent = sourceEvent;
                this.commandQueue.Enqueue(commandItem);
                this.commandQueuedEvent.Set();
            }
        }

        public void CancelCommand(Command command)
        {
            if (command.IsCancellable == false)
                return;
            command.CancellationRequested = true;
        }

        public void Start(string threadName)
        {
            // Discards commands left from a previous run and clears stale signals before the new
            // thread starts waiting.
            this.commandQueue.Clear();
            this.exitThreadRequested.Reset();
            this.commandQueuedEvent.Reset();
            this.commandThread = new Thread(new ThreadStart(CommandThread));
            this.commandThread.Name = threadName;
            this.commandThread.Start();
            this.isRunning = true;
        }

        public override void Start()
        {
            Start("CommandThread");
        }

        public override void Stop()
        {
            this.exitThreadRequested.Set();
            
            // Queued cancellable commands are flagged so that, if the thread still reaches them,
            // OnCommand skips them instead of running them.
            lock (this.commandQueueSyncRoot)
            {
                foreach (CommandItem item in commandQueue)
                {
                    if (item.Command.IsCancellable == true)
                        item.Command.CancellationRequested = true;
                }
            }
            this.commandThread.Join();
            this.isRunning = false;
        }

        public void TriggerStop()
        {
            exitThreadRequested.Set();
        }

        /// <summary>
        /// Returns false if the thread is still alive after five seconds.
        /// </summary>
        public bool WaitForStop()
        {
            return this.commandThread.Join(5000);
        }

        public override bool IsRunning
        {
            get { return this.commandThread != null && this.isRunning; }
        }

        public void Abort()
        {
            exitThreadRequested.Set();
            this.commandThread.Abort();
            this.commandThread.Join();
        }

        public void CommandThread()
        {
            try
            {
                while (true)
                {
                    int waitResult = EventWaitHandle.WaitAny(this.eventHandles, Timeout.Infinite, false);

                    switch (waitResult)
                    {
                        case 1:
                            // The event is auto-reset, and several appends may leave only one
                            // signal, so the count snapshot drains everything queued so far; items
                            // added later set the event again and are handled on the next wake.
                            int commandsInQueue = 0;

                            lock (this.commandQueueSyncRoot)
                            {
                                commandsInQueue = this.commandQueue.Count;
                            }

                            for (int i = 0; i < commandsInQueue; i++)
                            {
                                CommandItem item = null;

                                lock (this.commandQueueSyncRoot)
                                {
                                    // The lock is held only for the dequeue, so producers are not
                                    // blocked while a command runs.
                                    item = this.commandQueue.Dequeue();
                                }

                                try
                                {
                                    OnCommand(item);
                                }
                                catch (Exception ex)
                                {
                                    // An exception from one command is recorded and reported, and
                                    // the loop goes on with the next item.
                                    this.LastUnhandledException = ex;
                                    this.OnUnhandledException(ex);
                                }
                            }
                            continue;

                        case 0:
                            break;
                    }
                    // Reached only when the wait returns 0, the exit event, which ends the thread.
                    break;
                }
            }
            catch (ThreadAbortException)
            {

            }
            catch (Exception ex)
            {
                this.LastUnhandledException = ex;
                this.OnUnhandledException(ex);
            }
        }

        /// <summary>
        /// Cancellation is checked only when an item is dequeued; a command that is already running
        /// must poll CancellationRequested itself.
        /// </summary>
        public virtual void OnCommand(CommandItem commandItem)
        {
            if (commandItem.Command.CancellationRequested == true)
                return;
            commandItem.Command.Run(this, commandItem);
        }

        public bool HasCommands
        {
            get
            {
                bool hasCommands;
                lock (this.commandQueueSyncRoot)
                {
                    hasCommands = this.commandQueue.Count > 0;
                }
                return hasCommands;
            }
        }
    }
}
