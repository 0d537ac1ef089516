/*
 * Server whose script runs against an IFCTimelessSimulation. The simulator is fetched from the
 * current script's run state on every access, and readiness also requires that simulator to exist.
 */
using System;
using Logger;
using ScriptEngine;
using StateMachine;
namespace IFCApplication
{
	public class IFCTimelessServer: IFCServerBase
	{
		/// <summary>
		/// Looked up afresh on each get, never cached. The explicit cast throws
		/// InvalidCastException if the run state holds another simulator type, while a null
		/// simulator comes back as null.
		/// </summary>
		public IFCTimelessSimulation Simulator
		{
			get
			{
				RunState currentRunState = CurrentScript.State;
				return (IFCTimelessSimulation) currentRunState.Simulator;
			}
		}
		public override bool IsReady
		{
			get
			{
				// && short-circuits, so the Simulator lookup, which dereferences CurrentScript,
				// runs only once the base reports ready.
				return base.IsReady && Simulator != null;
			}
		}
		public event EventHandler TimeMarker;
		
		public override void  Pause()
		{}
		
		public override void  LogMessage(string category, string message)
		{}
		
		public override void  AddError(string message)
		{}
		public override void  AddMessage(string message)
		{}
		public override void  KeepPortPressurized()
		{}
		// Facilitate explicit control over the concurrency of the simulator in
		// some states, such as self test.
		public override void  QuickSleep(int milliseconds)
		{}
		public override void  SetStep(string name, string details, int duration)
		{}
		public override void  UpdateStep(string name, string details, int duration)
		{}
		public override void  UpdateStepName(string name)
		{}
		public override void  UpdateChipRunAfterFID(DateTime start, DateTime end)
		{}
		public override void  UpdateChipRunAfterLoad(DateTime start, DateTime end)
		{}
		public override void  UpdateChipRunFIDEnd(DateTime time)
		{}
		public override void  UpdateChipRunFIDStart(DateTime time)
		{}
		public override void  LogChipRunStart()
		{}
		public override void  LogChipRunEnd()
		{}
		public override void  LogChipRunError()
		{}
		public override void  LogChipRunAbort()
		{}
		public void CopyRealStateToSimulationState()
		{}
	}
}
