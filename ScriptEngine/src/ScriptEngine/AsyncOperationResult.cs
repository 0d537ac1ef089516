/*
 * Tracks the state, id and named return values of an asynchronous operation. It raises
 * StateChanged each time the state is set through State, Pause, Resume or Abort. NextID hands out
 * ids from one static counter that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ScriptEngine
{
    public class AsyncOperationResult
    {
        protected AsyncOperationState state = AsyncOperationState.Running;
        protected Dictionary<string, Object> returnValues = new Dictionary<string, Object>();

        protected int id;
        public virtual int ID
        {
            get { return id; }
            set { id = value; }
        }

        private EventHandler stateChanged;
        public event EventHandler StateChanged
        {
            // Synchronized accessors lock the instance, so concurrent add and remove calls cannot
            // lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { stateChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { stateChanged -= value; }
        }

        public AsyncOperationState State
        {
            get { return state; }
            set
            {
                // The event is raised even when the new value equals the old one.
                state = value;
                OnStateChanged();
            }
        }

        protected bool canPause = false;
        public virtual bool CanPause
        {
            get { return canPause; }
            set { canPause = value; }
        }

        public virtual void Pause()
        {
            state = AsyncOperationState.Paused;
            OnStateChanged();
        }

        public virtual void Resume()
        {
            state = AsyncOperationState.Running;
            OnStateChanged();
        }

        public virtual void Abort()
        {
            state = AsyncOperationState.Aborted;
            OnStateChanged();
        }

        /// <summary>
        /// Raises StateChanged with this instance as sender, and does nothing when no handler is
        /// attached.
        /// </summary>
        public void OnStateChanged()
        {
            if(stateChanged != null)
            {
                stateChanged(this, EventArgs.Empty);
            }
        }

        public bool IsCompleted
        {
            get
            {
                // Aborted counts as completed, so IsCompleted alone does not tell a finished
                // operation from an aborted one.
                return (state == AsyncOperationState.Completed ||
                        state == AsyncOperationState.Aborted);
            }
        }

        public bool IsPaused
        {
            get { return (state == AsyncOperationState.Paused); }
        }

        public Dictionary<string, Object> ReturnValues
        {
            get { return returnValues; }
        }

        /// <summary>
        /// Starts at 1, so the first NextID returns 4, then 7, 10, and so on.
        /// </summary>
        protected static int currentID = 1;
        /// <summary>
        /// Returns a value that is greater than the previous value
        /// returned by this property by 3, until it nears the top of
        /// the Int32 range, in which case it returns to 2
        /// </summary>
        public static int NextID
        {
            get
            {
                currentID += 3;
                // The check runs before the value is returned, which keeps the counter below
                // Int32.MaxValue so the addition of 3 cannot overflow.
                if (currentID >= 2147473647)
                {
                    currentID = 2;
                }
                return currentID; 
            }
        }
    }
}
