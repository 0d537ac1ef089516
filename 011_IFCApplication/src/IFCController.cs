/*
 * IFCController extends IFCSimulation and overrides its operations so that pins, valves,
 * regulators, pumps and pressure sensors get their values from configuration, from SimulationState
 * or from ADC readings. The index-based Set, Read and Update methods take a TriggerEvent and raise
 * the matching after-property event once the value has been written or read. They raise it only
 * when the event's runtime type matches exactly. Exit winds the outputs down, and MovePin checks
 * the controller state before it writes RFID.
 */
using System;
using System.Windows.Forms;
using Logger;
using ScriptEngine;
using StateMachine;
using InterfaceManager;
using IFCInterface;
namespace IFCApplication
{
	public partial class IFCController: IFCSimulation
	{
		public override void  CheckPumpTimeoutWarning()
		{}
		public override void  Boot()
		{}
		
		public void  MovePiston(PistonActuator piston, bool extend)
		{}
		public void  MovePin(PinActuator pin, bool extend)
		{
			// While State is IFCState.Safe, nothing moves: the method logs InvalidState and
			// returns, leaving Extended unchanged.
			if (State == IFCState.Safe)
			{
				Errors.Add(ErrorCodes.InvalidState, "");
				return ;
			}
			
			// Each of the four recognised pin names writes its own ushort code through WriteRFID;
			// any other name writes nothing, but Extended is still set below.
			switch (pin.Name)
			{
				case "ChipValve":  WriteRFID("", 11);  break;
				
				case "InterfacePlate":  WriteRFID("", 21);  break;
				
				case "M48":  WriteRFID("", 31);  break;
				
				case "M96":  WriteRFID("", 41);  break;
			}
			pin.Extended = extend;
		}
		public void  WriteValve(Valve valve, bool open)
		{}
		public void  WriteIsolator(Isolator isolator, bool open)
		{}
		public void  WriteRegulator(PressureRegulator regulator, decimal pressure)
		{}
		public override void  SetHeaterTemperature(decimal temperature)
		{}
		
		public override void  WriteRFID(string field, ushort value)
		{}
		public override void  WriteRFID(string field, string value, int length)
		{}
		public override void  WriteRFID(string field, string value)
		{}
		public override void  ReadAllChipStatus()
		{}
		public override void  Eject()
		{}
		public override void  LowerTray()
		{}
		public override void  Close()
		{}
		public override void  Load()
		{}
		public override void  UpdateChipStatusFromRFID()
		{}
		public override void  Monitor()
		{}
		/// <summary>
		/// Switches off the pump and system pump momentary outputs only if they are on, then drives
		/// every regulator to zero pressure. A null regulators list skips the regulator step.
		/// </summary>
		public override void  Exit()
		{
			if (mPump.Momentary.IsOn) {
				mPump.Momentary.Off();
			}
			if (mSystemPump.Momentary.IsOn) {
				mSystemPump.Momentary.Off();
			}
			if (regulators != null) {
				foreach (UsbRegulatorInterface regulator in regulators) {
					regulator.SetPressure(0);
				}
			}
		}
		/// <summary>
		/// Writes the configured pressure for index to the regulator with the same index, and
		/// reports that configured value, not a measured one, to a read-comparison event. index
		/// must be valid for both lists.
		/// </summary>
		public override void  UpdateRegulatorCalibration(int index, TriggerEvent afterEvent)
		{
			decimal pressure = CurrentHardwareConfiguration.RegulatorConfigurations[index].Pressure;
			WriteRegulator(PressureRegulators[index], pressure);
			// This is an exact type test, so a subclass of
			// AfterPropertyReadComparisonEvent<decimal> raises nothing. afterEvent must not be
			// null, because GetType is called on it.
			if (afterEvent.GetType() == typeof(AfterPropertyReadComparisonEvent<decimal>))
				RaiseAfterPropertyRead((AfterPropertyReadComparisonEvent<decimal>) afterEvent, pressure);
		}
		/// <summary>
		/// Copies the simulated valve position into the real valve at the same index, then raises
		/// the write event only for an exact AfterPropertyWriteEvent.
		/// </summary>
		public override void  SetValve(int index, TriggerEvent afterEvent)
		{
			Valves[index].Position = SimulationState.Valves[index].Position;
			if (afterEvent.GetType() == typeof(AfterPropertyWriteEvent)) {
				RaiseAfterPropertyWrite((AfterPropertyWriteEvent) afterEvent);
			}
		}
		public override void  ReadValve(int index, TriggerEvent afterEvent)
		{}
		/// <summary>
		/// Pressure is a linear scaling of the first ADC's element at index. For example, a raw
		/// value of 1000 gives 1000 × 0.06475 − 21.07 = 43.68. The product is a double, and
		/// Convert.ToDecimal turns it into a decimal before it is stored and reported.
		/// </summary>
		public override void  ReadPressure(int index, TriggerEvent afterEvent)
		{
			// Some pressure sensors have had bad calibration.  Applies calibration
			//  during all read operations & simulation state nullifies this.
			decimal pressure = Convert.ToDecimal(ADCs[0].Elements[index].Value * 0.06475 + -21.07);
			PressureSensors[index].Pressure = pressure;
			if (afterEvent.GetType() == typeof(AfterPropertyReadComparisonEvent<decimal>)) {
				RaiseAfterPropertyRead((AfterPropertyReadComparisonEvent<decimal>) afterEvent, pressure);
			}
		}
		public override void  SetPressure(int index, TriggerEvent afterEvent)
		{}
		public override void  SetTemperature(int index, TriggerEvent afterEvent)
		{}
		public override void  ReadTemperature(int index, TriggerEvent afterEvent)
		{}
		
		public override void  SetChipRFID(int index, TriggerEvent afterEvent)
		{}
		public override void  ReadChipRFID(int index, TriggerEvent afterEvent)
		{}
		public override void  LoadIFCState()
		{}
		public override void  SaveIFCState()
		{}
		public override void  ApplySettings()
		{}
	}
}
