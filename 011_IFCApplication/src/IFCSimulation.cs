/*
 * Simulation layer between IFCBase and the concrete classes. It overrides the base's lifecycle
 * operations (boot, self test, load, eject, close, forced shutdown) and the index-based set and
 * read operations that take a TriggerEvent. It also adds virtual hooks for sleeping, stepping the
 * simulation, heater temperature and the pump timeout warning. IFCController and
 * IFCTimelessSimulation both derive from it and override several of those hooks.
 */
using System.Windows.Forms;
using InterfaceManager;
using Logger;
using ScriptEngine;
using StateMachine;
using World;
using IFCInterface;
namespace IFCApplication
{
	public class IFCSimulation: IFCBase
	{
		/// <summary>
		/// Yields default(PlateAdaptor), which is null because PlateAdaptor is a class that other
		/// types derive from.
		/// </summary>
		public PlateAdaptor CurrentPlateAdaptor
		{
			get
			{
				return default(PlateAdaptor);
			}
		}
		public void  CopyConfiguration()
		{}
		public void SetCurrentState(HardwareConfiguration configuration)
		{}
		
		public override void  Boot()
		{}
		/// <summary>
		/// Virtual and overridden by IFCController, so calls through an IFCSimulation reference
		/// reach the controller's version.
		/// </summary>
		public virtual void CheckPumpTimeoutWarning()
		{}
		public override void  SelfTest()
		{}
		
		public override void  Eject()
		{}
		public override void  EjectPaused()
		{}
		public override void  LoadPaused()
		{}
		public override void  Load()
		{}
		public override void  UpdateChipStatusFromRFID()
		{}
		public override void  Close()
		{}
		public override void  LowerTray()
		{}
		public override void  Monitor()
		{}
		public override void  ForceShutdown()
		{}
		/// <summary>
		/// Overridden by IFCTimelessSimulation; callers holding an IFCSimulation reference get the
		/// derived behaviour.
		/// </summary>
		public virtual void SimulatedSleep(int milliseconds)
		{}
		public virtual void UpdateSimulation()
		{}
		public virtual void  SetHeaterTemperature(decimal temperature)
		{}
		public override void  WriteRFID(string field, ushort value)
		{}
		public override void  WriteRFID(string field, string value, int length)
		{}
		public override void  WriteRFID(string field, string value)
		{}
		public override void  ReadAllChipStatus()
		{}
		public override void  SetChipRFID(int index, TriggerEvent afterEvent)
		{}
		public override void  ReadChipRFID(int index, TriggerEvent afterEvent)
		{}
		public override void  SetValve(int index, TriggerEvent afterEvent)
		{}
		public override void  ReadValve(int index, TriggerEvent afterEvent)
		{}
		public override void  ReadPressure(int index, TriggerEvent afterEvent)
		{}
		public override void  UpdateRegulatorCalibration(int index, TriggerEvent afterEvent)
		{}
		public override void  SetPressure(int index, TriggerEvent afterEvent)
		{}
		public override void  SetTemperature(int index, TriggerEvent afterEvent)
		{}
		public override void  ReadTemperature(int index, TriggerEvent afterEvent)
		{}
		public override void  LoadIFCState()
		{}
		public override void  SaveIFCState()
		{}
	}
}
