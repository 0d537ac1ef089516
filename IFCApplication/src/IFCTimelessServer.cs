/*
 * Runs scripts against a simulator instead of the live system, reusing the base Begin methods.
 * After the base constructor has run, ifc is replaced by an IFCTimelessSimulation that was loaded
 * with a copy of the configuration. Every appended event then reaches the simulator, and the
 * EventTriggered handler dispatches it back into the matching simulator operation. GUI updates,
 * logging, messages and database writes are overridden to do nothing. SetStep raises TimeMarker
 * instead, so a listener can note where each step begins.
 */
using System;
using OpenNETCF.WindowsCE;
using StateMachine;
using IFCInterface;
using ScriptEngine;

namespace IFCApplication
{
    public class IFCTimelessServer : IFCServerBase
    {
        private IFCTimelessSimulation simulator;
        public event EventHandler TimeMarker;
        public IFCTimelessSimulation Simulator { get { return simulator; } }
        public IFCTimelessServer(AppContext context)
            : base(context)
        {
            simulator = new IFCTimelessSimulation(context);
            simulator.CopyConfiguration();
            // Overrides the ifc value set by the base constructor, so every Begin method queues
            // its event on the simulator.
            ifc = simulator;
            simulator.EventTriggered += new TriggerEventHandler(simulator_EventTriggered);
        }
        /// <summary>
        /// The simulator is reported as ready at all times, without asking the executor.
        /// </summary>
        public override bool IsReady
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Each event name is matched to the simulator method of the same purpose and called with 0
        /// as its first argument. Names that are not listed are ignored.
        /// </summary>
        private void simulator_EventTriggered(object sender, TriggerEventArgs args)
        {
            try
            {
                TriggerEvent e = args.TriggerEvent;
                if (e.Name == IFCEvents.Sleep) ifc.Sleep(0, e);
                else if (e.Name == IFCEvents.ReadPressure) ifc.ReadPressure(0, e);
                else if (e.Name == IFCEvents.SetPressure) ifc.SetPressure(0, e);
                else if (e.Name == IFCEvents.ReadValve) ifc.ReadValve(0, e);
                else if (e.Name == IFCEvents.SetValve) ifc.SetValve(0, e);
                else if (e.Name == IFCEvents.UpdateRegulatorCalibration) ifc.UpdateRegulatorCalibration(0, e);
                else if (e.Name == IFCEvents.ReadTemperature) ifc.ReadTemperature(0, e);
                else if (e.Name == IFCEvents.SetTemperature) ifc.SetTemperature(0, e);
                else if (e.Name == IFCEvents.SetChipRFID) ifc.SetChipRFID(0, e);
                else if (e.Name == IFCEvents.ReadChipRFID) ifc.ReadChipRFID(0, e);
            }
            catch
            {
                throw;
            }
        }
        public override void Pause()
        {
        }
        public override void LogMessage(string name, string message)
        {
        }
        public override void AddError(string s)
        {
        }
        public override void AddMessage(string s)
        {
        }
        public override void KeepPortPressurized()
        {
        }
        /// <summary>
        /// Delegates to the base, which calls QuickSleep on ifc, which at this point is the
        /// simulator.
        /// </summary>
        public override void QuickSleep(int seconds)
        {
            base.QuickSleep(seconds);
        }
        /// <summary>
        /// No screen or timing state changes. Subscribers receive only a marker at each step
        /// boundary.
        /// </summary>
        public override void SetStep(string name, string prefix, int bitmapIndex)
        {
            if (TimeMarker != null) TimeMarker(this, new EventArgs());
        }
        public override void UpdateStep(string name, string bitmapPrefix, int bitmapIndex)
        {
        }
        public override void UpdateStepName(string name)
        {
        }
        public override void UpdateChipRunAfterFID(DateTime startFID, DateTime endFID)
        {
        }
        public override void UpdateChipRunAfterLoad(DateTime startLoad, DateTime endLoad)
        {
        }
        public override void UpdateChipRunFIDEnd(DateTime endFID)
        {
        }
        public override void UpdateChipRunFIDStart(DateTime startFID)
        {
        }
        public override void LogChipRunStart()
        {
        }
        public override void LogChipRunEnd()
        {
        }
        public override void LogChipRunError()
        {
        }
        public override void LogChipRunAbort()
        {
        }
        /// <summary>
        /// Seeds the simulator's state from the current hardware configuration in the context.
        /// </summary>
        public void CopyRealStateToSimulationState()
        {
            simulator.SetCurrentState(context.HardwareConfiguration);
        }
    }
}
