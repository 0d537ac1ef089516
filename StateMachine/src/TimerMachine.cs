/*
 * Provides a reusable timer built as a state machine. TimerTriggerEvents holds one shared START,
 * STOP and TIMEOUT instance; they are not name-matched, so transitions here match only those exact
 * objects unless the incoming event uses name equality. TimerStateMachine starts in RESET and
 * moves to RUNNING on START, arming a one-shot timer; STOP returns it to RESET and disarms the
 * timer. TIMEOUT, raised by the timer callback, moves it to SET, from which START re-arms the
 * timer and STOP resets.
 */
using System;
using System.Threading;




namespace StateMachine
{
    public static class TimerTriggerEvents
    {
        static TriggerEvent[] tes = new TriggerEvent[3];

        static TimerTriggerEvents()
        {
            tes[0] = new TriggerEvent("START");
            tes[1] = new TriggerEvent("STOP");
            tes[2] = new TriggerEvent("TIMEOUT");
        }

        public static TriggerEvent Start
        {
            get { return tes[0]; }
        }

        public static TriggerEvent Stop
        {
            get { return tes[1]; }
        }

        public static TriggerEvent Timeout
        {
            get { return tes[2]; }
        }
    }

    public class TimerStateMachine : StateMachine
    {
        private Timer timer;

        //Internal states
        private State resetState; 
        private State runningState;
        private State setState;

        /// <summary>
        /// Delay in milliseconds before TIMEOUT; it is read each time the timer is armed, so a
        /// change takes effect on the next START.
        /// </summary>
        private int duetime;

        public int DueTime
        {
            get { return duetime; }
            set { duetime = value; }
        }
        
        public TimerStateMachine()
            : base()
        {
            resetState = new State("RESET");
            runningState = new State("RUNNING");
            setState = new State("SET");

            //Add states to the state machine
            States.Add(resetState);
            States.Add(runningState);
            States.Add(setState);

            //Default -> Reset
            Transitions.Add(new Transition(State.DefaultState, resetState));

            //Reset -> Start -> Timer -> Running
            Transition t = new Transition(resetState, runningState, TimerTriggerEvents.Start);
            t.TransitionActions.Add(new DelegateAction(
                    string.Format("Start Timer (timeout: {0})", duetime), 
                    new DelegateActionHandler(StartTimer)));
            Transitions.Add(t);

            //Running -> Stop -> Reset
            t = new Transition(runningState, resetState, TimerTriggerEvents.Stop);
            t.TransitionActions.Add(new DelegateAction("Stop Timer", new DelegateActionHandler(StopTimer))); 
            Transitions.Add(t);

            //Set -> Start -> Timer -> Running
            t = new Transition(setState, runningState, TimerTriggerEvents.Start);
            
            t.TransitionActions.Add(new DelegateAction(string.Format(
                    "Restart Timer (timeout: {0})", duetime),
                    new DelegateActionHandler(StartTimer)));
            
            Transitions.Add(t);

            //Set -> Stop -> Reset
            t = new Transition(setState, resetState, TimerTriggerEvents.Stop);
            t.TransitionActions.Add(new DelegateAction("Stop Timer", new DelegateActionHandler(StopTimer))); 
            Transitions.Add(t);

            //Running -> Timeout -> Set
            Transitions.Add(new Transition(runningState, setState, TimerTriggerEvents.Timeout));
        }

        /// <summary>
        /// Timeout actions are SET's entry actions, so they run whenever the machine enters SET
        /// after a TIMEOUT.
        /// </summary>
        public System.Collections.Generic.List<Action> TimeoutActions
        {
            get { return setState.EntryActions; }
        }

        private void StartTimer(StateMachineEnvironment env, TriggerEvent sourceEvent)
        {
            if (timer == null)
            {
                // The timer is created once and reused; the infinite period makes each arming fire
                // a single time.
                timer = new Timer(TimerDone, null, duetime, Timeout.Infinite);
            }
            else
                timer.Change(duetime, Timeout.Infinite);
        }

        private void StopTimer(StateMachineEnvironment env, TriggerEvent sourceEvent)
        {
            // Disarms the timer without disposing it, so StartTimer can re-arm the same instance.
            if (timer != null)
                timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void TimerDone(object info)
        {
            // This callback runs on a thread-pool thread, so TIMEOUT is raised on that thread,
            // targeted at this machine.
            this.QueueEvent(new TriggerEventArgs(this, TimerTriggerEvents.Timeout));
        }
    }
}
