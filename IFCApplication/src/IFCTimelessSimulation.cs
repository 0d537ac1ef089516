/*
 * Simulates the instrument without real waiting: sleeps add to a count of seconds, read through
 * AccumulatedTime, so a run is stepped through quickly while its simulated duration is tallied.
 * The Sleep and SetPressure handlers read their inputs from the trigger event's Arguments, mark
 * the attached asynchronous operation DONE and append the matching completion event. Monitor and
 * SubQuickSleep do nothing, and the constructor sets logEvents to false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using StateMachine;
using ScriptEngine;
using IFCInterface;


namespace IFCApplication
{
    public class IFCTimelessSimulation : IFCSimulation
    {
        private int secs;
        /// <summary>
        /// Total simulated seconds. The setter lets a caller assign a new total, and assigning 0
        /// restarts the tally.
        /// </summary>
        public int AccumulatedTime
        {
            get { return secs; }
            set { secs = value; }
        }

        public override void SimulatedSleep(int milliseconds)
        {
            // Integer division drops any part of a second: 1500 ms adds 1, while anything under
            // 1000 ms, such as the 200 ms in SetPressure, adds 0.
            secs += (milliseconds/1000);
        }

        public override void QuickSleep(int seconds)
        {
            secs += seconds;
        }

        /// <summary>
        /// Sub-second sleeps add nothing to the count.
        /// </summary>
        public override void SubQuickSleep(int milliseconds)
        {
        }

        public override void Sleep(int commandID, TriggerEvent sourceEvent)
        {
            SleepAsyncOperationResult dosleep =
                (SleepAsyncOperationResult)sourceEvent.Arguments["SleepAsyncOperation"];

            // RemainingTime is added with no conversion, unlike SimulatedSleep, which divides by
            // 1000.
            secs += dosleep.RemainingTime;
            
            // The operation is marked DONE before SleepDone is appended, so its state is already
            // final when the event is queued.
            dosleep.State = AsyncOperationState.DONE;
            this.AppendEvent(IFCEvents.SleepDone);
        }        

        public override void Monitor()
        {
        }

        public override void SetPressure(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            decimal pressure = (decimal)sourceEvent.Arguments["Value"];
            decimal currentRampRate = context.RegulatorRampRate;
            
            // The ramp rate starts from context.RegulatorRampRate and is replaced only when the
            // event carries a Rate argument.
            if (sourceEvent.Arguments.ContainsKey("Rate"))
            {
                currentRampRate = (decimal)sourceEvent.Arguments["Rate"];
            }
            
            foreach (PressureRegulator pr in currentState.MainTank.Regulators)
            {
                // Every regulator whose name matches is set, and UpdateSimulation runs once per
                // match. If no regulator matches, no pressure changes, but the operation still
                // completes below.
                if (IsNameMatch(pr, name))
                {
                    pr.Pressure = pressure;

                    UpdateSimulation();
                }
            }

            AsyncOperationResult op = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            // The state moves to EXECUTING and then DONE, with SimulatedSleep(200) between the
            // two, and that sleep adds no whole seconds.
            op.State = AsyncOperationState.EXECUTING;

            SimulatedSleep(200);

            op.State = AsyncOperationState.DONE;
            this.AppendEvent(IFCEvents.SetPressureDone);
        }

        public IFCTimelessSimulation(AppContext context)
            : base(context)
        {
            this.logEvents = false;
        }
    }
}
