/*
 * Runs a script one instruction at a time through events. On STEP_NEXT, ScriptStateMachine enters
 * its stepping state, whose entry action calls ScriptEnvironment.Step, and Step posts STEP_DONE,
 * SCRIPT_DONE or SCRIPT_ERROR. On STEP_DONE, the stepDone state runs CheckPause, which either
 * posts STEP_NEXT to loop again or posts the stop event that returns the machine to idle. Step and
 * EstimateTime write script and step progress into the shared IFCContext, using its start, end and
 * pause times. EstimateTime posts EstimateTimeDone whether or not estimation succeeds.
 */
using System;
using StateMachine;
using ScriptEngine;
using OpenNETCF.WindowsCE;

namespace IFCApplication
{
    public class ScriptEvents
    {
		public static string ScriptError = "SCRIPT_ERROR";
		public static string StepDone = "STEP_DONE";
		public static string ScriptDone = "SCRIPT_DONE";
		public static string StepNext = "STEP_NEXT";
		/// <summary>
		/// CheckPause posts this when a pause or abort is requested, and the state machine then
		/// leaves the step loop for idle.
		/// </summary>
		public static string StopStepping = "RESUME_STEPPING";
		public static string ScriptIdle = "SCRIPT_IDLE";
    }

    /// <summary>
    /// The script environment's current state is retrieved by accessing the script's current call.  So,
    /// we don't have a single set state, since it gets completely swapped out every time the script is run.
    /// </summary>
    public class ScriptEnvironment : AsynchronousEnvironment
    {
        private IFCContext			context;
        private Domain				domain;
        /// <summary>
        /// Starts as the default DateTime, so on the first step the gap is huge and progress is
        /// computed at once.
        /// </summary>
        DateTime					lastProgressUpdateTime;
        
        /// <summary>
        /// The property exposes this flag, and EstimateTime resets it to false after it sets new
        /// end times.
        /// </summary>
        bool disableProgressUpdate = false;
        public bool DisableProgressUpdate{get{return disableProgressUpdate;}set{disableProgressUpdate = value;}}

        public ScriptEnvironment(IFCContext context) : base()
        {
            this.context = context;
        }

        /// <summary>
        /// Causes the script to step, queues up a "StepDone" or "ScriptDone" event
        /// </summary>
        public void Step()
		{
            // Read again on every step, so the step always runs against whatever domain the
            // runtime holds at that moment.
            domain = context.ScriptRuntime.Domain;
			try
			{
				if (domain.Step())
                {
                    // The script has a step left to finish
                    DateTime now = DateTimeHelper.LocalTime;
                    // Keeps progress updates to about one per 0.9 s however fast steps run;
                    // Math.Abs means a clock moved backwards also triggers an update.
                    if (Math.Abs((now - lastProgressUpdateTime).TotalSeconds) >= 0.9)
                    {
                        lastProgressUpdateTime = now;
                        // Elapsed time less pause time, over planned time less pause time.
                        // Example: start 10:00:00, end 10:10:00, 60 s paused, now 10:05:00 gives
                        // (300-60)/(600-60) ≈ 0.44. Math.Min caps the result at 1 once the
                        // estimate is overrun.
                        double secondProgress = (now - context.ScriptStartTime).TotalSeconds - context.CumulatedPauseTime;
                        double secondProgressTotal = (context.ScriptEndTime - context.ScriptStartTime).TotalSeconds - context.CumulatedPauseTime;
                        context.ScriptProgress = (float)Math.Min(1.0, secondProgress / secondProgressTotal);

                        double stepSecondProgress = (now - context.StepStartTime).TotalSeconds - context.CumulatedStepPauseTime;
                        double stepSecondProgressTotal = (context.StepEndTime - context.StepStartTime).TotalSeconds - context.CumulatedStepPauseTime;
                        context.StepProgress = (float)Math.Min(1.0, stepSecondProgress / stepSecondProgressTotal);

						AppendEvent(GUIEvents.UpdateScreen);
                    }
					// Queued after UpdateScreen, so the redraw request comes before the state
					// machine moves to the pause check.
					AppendEvent(ScriptEvents.StepDone);
                }
				else
				{
					// No more instructions
					AppendEvent(ScriptEvents.ScriptDone);
				}
            }
            catch (Exception ex)
            {
                // The error details are stored before the event is posted, so whatever handles
                // SCRIPT_ERROR can read them from the context.
                context.LastException = ex;
                context.LastError = ex.Message;
                context.LastErrorTitle = "Script execution error";
                AppendEvent(ScriptEvents.ScriptError);
            }
		}

		public void CheckPause()
		{
			// When PauseDisabled is set, it overrides both pause and abort requests and stepping
			// carries on.
			if ((context.IsPauseRequested || context.IsAbortRequested) && !context.ScriptIFCServer.PauseDisabled)
				AppendEvent(ScriptEvents.StopStepping);
			else
				AppendEvent(ScriptEvents.StepNext);
		}

		public override void OnUnhandledException(Exception ex)
		{
			// MajorError has a top-level transition that takes the machine out of the whole step
			// loop back to idle.
			AppendEvent(IFCEvents.MajorError);
		}


		// estimates the time it will take to run the script
		public void EstimateTime()
		{
			try
			{
				context.TimeEstimator.Estimate();
			}
			catch (Exception)
			{
				// If estimation fails, the end times are pushed to MaxValue, so later progress
				// ratios stay near zero. EstimateTimeDone is still posted so anything waiting on
				// it can proceed, but UpdateScreen is not posted.
				context.ScriptEndTime = DateTime.MaxValue;
				context.StepEndTime = DateTime.MaxValue;
				context.ScriptProgress = 0f;
				context.StepProgress = 0;
				AppendEvent(IFCEvents.EstimateTimeDone);
				return;
			}

			// set the start time and end time
			context.ScriptEndTime = context.TimeEstimator.EstimatedScriptEndTime;
			context.StepEndTime = context.TimeEstimator.EstimatedStepEndTime;

            // update progress
            DateTime now = DateTimeHelper.LocalTime;
            double secondProgress = (now - context.ScriptStartTime).TotalSeconds - context.CumulatedPauseTime;
            double secondProgressTotal = (context.ScriptEndTime - context.ScriptStartTime).TotalSeconds - context.CumulatedPauseTime;
            context.ScriptProgress = (float)Math.Min(1.0, secondProgress / secondProgressTotal);

            double stepSecondProgress = (now - context.StepStartTime).TotalSeconds - context.CumulatedStepPauseTime;
            double stepSecondProgressTotal = (context.StepEndTime - context.StepStartTime).TotalSeconds - context.CumulatedStepPauseTime;
            context.StepProgress = (float)Math.Min(1.0, stepSecondProgress / stepSecondProgressTotal);

			if (context.CurrentScriptStepDescription != null)
			{
				// Both values are whole seconds. ScriptTime has the cumulative pause time taken
				// off, while StepTime is the raw estimated step span.
				context.CurrentScriptStepDescription.ScriptTime = (int)(context.ScriptEndTime - context.ScriptStartTime).TotalSeconds - context.CumulatedPauseTime;
				context.CurrentScriptStepDescription.StepTime   = (int)(context.StepEndTime - context.StepStartTime).TotalSeconds;
			}

            disableProgressUpdate = false;
			AppendEvent(IFCEvents.EstimateTimeDone);
            AppendEvent(GUIEvents.UpdateScreen);
		}
	}

	public class ScriptStateMachine : StateMachine.StateMachine
    {
		private Runtime runtime;
        private IFCBase			ifc;
        private IFCContext        context;
		private ScriptEnvironment	env;
		private StateMachine.StateMachine working;
		private State			idle;
		private State			stepping;
		private State			stepDone;

        public ScriptStateMachine(IFCBase ifc, IFCContext context)
			: base()
        {
            this.ifc = ifc;
            this.runtime = context.ScriptRuntime;
            this.env = context.ScriptEnvironment;

			// Setup the states
			idle						= new State();
			// This is a nested machine, so the top-level ScriptError and MajorError transitions
			// leave from either of its sub-states.
			working						= new StateMachine.StateMachine();
			working.Name				= "SCRIPT_RUNNING_STEP_LOOP";
			stepping					= new State();
			stepDone					= new State();

			States.Add(idle);
			States.Add(working);
			working.States.Add(stepping);
			working.States.Add(stepDone);

			// The machine starts in idle and waits for STEP_NEXT from outside.
			Transitions.Add(new Transition(State.DefaultState, idle));
			Transitions.Add(new Transition(idle, stepping, ScriptEvents.StepNext));
			stepping.AddEntryCommandAction(env, "Script Stepping", delegate() { env.Step(); });
			working.Transitions.Add(new Transition(stepping, idle, ScriptEvents.ScriptDone));
			working.Transitions.Add(new Transition(stepping, stepDone, ScriptEvents.StepDone));
			stepDone.AddEntryCommandAction(env, "Check Pause/Abort", delegate() { env.CheckPause(); });
			working.Transitions.Add(new Transition(stepDone, stepping, ScriptEvents.StepNext));
			working.Transitions.Add(new Transition(stepDone, idle, ScriptEvents.StopStepping));

			// SCRIPT_IDLE is raised each time idle is entered, whether the script finished, was
			// paused or failed.
			idle.EntryActions.Add(new TriggerEventAction(ScriptEvents.ScriptIdle));


			Transitions.Add(new Transition(working, idle, ScriptEvents.ScriptError));
			Transitions.Add(new Transition(working, idle, IFCEvents.MajorError));
		}
	}
}
