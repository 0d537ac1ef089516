/*
 * Variant of IFCSimulation that overrides the simulated, quick, sub-quick and event-triggered
 * sleep entry points, monitoring and pressure setting, and receives an AccumulatedTime value
 * through a write-only property.
 */
using System.CodeDom;
using System.Windows.Forms;
using InterfaceManager;
using Logger;
using ScriptEngine;
using StateMachine;
using World;
using IFCInterface;
namespace IFCApplication
{
	public class IFCTimelessSimulation: IFCSimulation
	{
		public int AccumulatedTime
		{
			set
			{}
		}
		public override void  SimulatedSleep(int milliseconds)
		{}
		public override void  QuickSleep(int milliseconds)
		{}
		public override void  SubQuickSleep(int milliseconds)
		{}
		
		public override void  Sleep(int milliseconds, TriggerEvent afterEvent)
		{}
		public override void  Monitor()
		{}
		public override void  SetPressure(int index, TriggerEvent afterEvent)
		{}
	}
}
