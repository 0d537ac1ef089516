/*
 * Simulates the instrument's fluidic controller in memory so the application can run without real
 * hardware. Boot loads the hardware configuration, and CopyConfiguration builds currentState from
 * it. Every valve, isolator and pressure command then works on the currentState tree of
 * regulators, isolators, sub-isolators and valves. After each change, UpdateSimulation recomputes
 * pressures down that tree. RFID chip data lives in a 16-bit segment word guarded by a CRC
 * checksum and in a 32-word digit buffer. Each command sets its AsyncOperationResult to Started,
 * does its work after a delay, and posts the matching "Done" event, or MajorError when an RFID
 * call fails.
 */
using System;
using System.Text;
using System.Threading;
using ScriptEngine;
using System.IO;
using System.Windows.Forms;
using IFCInterface;
using Microsoft.Win32;
using OpenNETCF.WindowsCE;
using StateMachine;

namespace IFCApplication
{
	/// <summary>
	/// Overrides the base controller commands with timed, in-memory behaviour.
	/// </summary>
	public class IFCSimulation : IFCBase
	{
		public bool SimulatedIsPlateIn = false;

		/// <summary>
		/// True while the simulated tray or plate is inside. Monitor reports a plate as present
		/// only while this is false, so after Eject the next Monitor call sets IsPlateIn.
		/// </summary>
		private bool isInside = false;

		private bool isHeaterEnabled = false;

		/// <summary>
		/// Live simulated hardware tree that the valve, pressure and state-saving commands read and
		/// change. It is null until CopyConfiguration has run.
		/// </summary>
		protected HardwareConfiguration currentState;

		/// <summary>
		/// Set to true in the constructor. It gates the pressure and temperature monitor logging
		/// and the ValveSet, PressureSet and RegulatorCalibrationSet log entries.
		/// </summary>
		protected bool logEvents;
		/// <summary>
		/// True until UpdateChipStatusFromRFID has seeded the chip values once. It stays true if
		/// seeding throws, so the next call tries again.
		/// </summary>
		private bool iniFlag = true;
		/// <summary>
		/// Counter for Monitor. It is reset to 0 each time a pressure log is written.
		/// </summary>
		private int monitorCount;
        private PlateAdaptor currentPlateAdaptor;

        public PlateAdaptor CurrentPlateAdaptor { get { return currentPlateAdaptor; } }

		/// <summary>
		/// Word storage for the named RFID blocks. A block's StartWord plus index times WordLength
		/// must stay below 32, or the array index throws.
		/// </summary>
		ushort[] RFIDBlockBuffer = new ushort[32];

		public IFCSimulation(AppContext context)
			: base(context)
		{
			logEvents = true;
		}

		/// <summary>
		/// Must run before any method that touches currentState; Boot calls it after the hardware
		/// configuration is loaded. config refers to the context's configuration, while
		/// currentState is what Duplicate returns from it.
		/// </summary>
		public void CopyConfiguration()
		{
			config = context.HardwareConfiguration;
			currentState = config.Duplicate();
		}

		/// <summary>
		/// Copies regulator pressures, valve and isolator states and pressures, and pin states from
		/// srcConfig into currentState, matching each item by name across the three levels of the
		/// tree. Valve and isolator sensors are set to the copied pressure so later pressure reads
		/// agree with it. Regulator sensors are not touched here.
		/// </summary>
		public void SetCurrentState(HardwareConfiguration srcConfig)
		{
			// The regulator named "Compression" (case-insensitive) is skipped together with
			// everything under it, the same rule that UpdateSimulation and LoadIFCState follow.
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				if (String.Compare(regulator.Name, "Compression", true) != 0)
				{
					regulator.Pressure = srcConfig.FindRegulator(regulator.Name).Pressure;

					foreach (Valve valve in regulator.Valves)
					{
						Valve srcValve = srcConfig.FindValve(valve.Name);
						valve.Pressure = srcValve.Pressure;
						valve.State = srcValve.State;

						if (valve.Sensor != null)
							valve.Sensor.Pressure = valve.Pressure;

						if (valve.Actuator != null)
						{
							PinActuator pin = srcConfig.FindPin(valve.Actuator.Name);
							valve.Actuator.State = pin.State;
						}
					}

					foreach (Isolator isolator in regulator.Isolators)
					{
						Isolator srcIsolator = srcConfig.FindIsolator(isolator.Name);
						isolator.State = srcIsolator.State;
						isolator.Pressure = srcIsolator.Pressure;

						if (isolator.Sensor != null)
							isolator.Sensor.Pressure = isolator.Pressure;

						foreach (Valve valve in isolator.Valves)
						{
							Valve srcValve = srcConfig.FindValve(valve.Name);
							valve.Pressure = srcValve.Pressure;
							valve.State = srcValve.State;

							if (valve.Sensor != null)
								valve.Sensor.Pressure = valve.Pressure;

							if (valve.Actuator != null)
							{
								PinActuator pin = srcConfig.FindPin(valve.Actuator.Name);
								valve.Actuator.State = pin.State;
							}
						}

						foreach (Isolator subIsolator in isolator.Isolators)
						{
							Isolator srcSubIsolator = srcConfig.FindIsolator(subIsolator.Name);
							subIsolator.State = srcSubIsolator.State;
							subIsolator.Pressure = srcSubIsolator.Pressure;

							if (subIsolator.Sensor != null)
								subIsolator.Sensor.Pressure = subIsolator.Pressure;

							foreach (Valve valve in subIsolator.Valves)
							{
								Valve srcValve = srcConfig.FindValve(valve.Name);
								valve.Pressure = srcValve.Pressure;
								valve.State = srcValve.State;

								if (valve.Sensor != null)
									valve.Sensor.Pressure = valve.Pressure;

								if (valve.Actuator != null)
								{
									PinActuator pin = srcConfig.FindPin(valve.Actuator.Name);
									valve.Actuator.State = pin.State;
								}
							}
						}

					}
				}
			}
		}


		/// <summary>
		/// Loads the hardware configuration from the XML file. When the file is missing, it creates
		/// the default configuration and saves it so the next boot finds it. It then loads the
		/// software, network and group settings and reads identifiers from the registry. Finally it
		/// resets the simulated plate state and posts UpdateStatus, waits, and posts UpdateStatus
		/// and BootDone.
		/// </summary>
		public override void Boot()
		{
			try
			{
				if (File.Exists(PathManager.HardwareConfigurationFile))
				{
					Logger.Log.Append("Hardware configuration file found on hard drive");
					context.HardwareConfiguration = (HardwareConfiguration)Storage.LoadXml(typeof(HardwareConfiguration), PathManager.HardwareConfigurationFile);
					context.HardwareConfiguration.AfterLoad();
				}
				else
				{
					Logger.Log.AppendError("Hardware configuration file missing - using default");
					context.HardwareConfiguration = HardwareConfiguration.CreateDefaultConfiguration();
					Storage.SaveXml(context.HardwareConfiguration, PathManager.HardwareConfigurationFile);
				}
			}
			catch (Exception ex)
			{
				// A load or save failure stops boot here, so no BootDone event is posted and
				// currentState is never built.
				HandleException("Unable to boot", ex);
				return;
			}
			LoadSoftwareConfiguration();
			context.SoftwareVersion = VersionParser.Parse(System.Reflection.Assembly.GetExecutingAssembly());
			// Registry.GetValue returns the given default only when the named value is missing. It
			// returns null when the key itself does not exist.
			context.SoftwareConfiguration.SerialNumber = (string)Microsoft.Win32.Registry.GetValue(PathManager.RegistryRoot, "InstrumentSerialNumber", "Indigo-0001");
			GetInstruSerials();
			LoadNetworkConfiguration();
			LoadGroupMembershipConfiguration();
			context.LastSelfCalDate = (string)Registry.GetValue(PathManager.RegistryRoot, "SystemCheckDate", null);
			// The wash stage count comes from the "Default" chip life definition only when the
			// hardware has an RFID reader; otherwise it is 0.
			if (context.HardwareConfiguration.RFID != null)
				context.CurrentChipStatus.TotalChipWashStages = this.context.SoftwareConfiguration.GetChipLifeDefinition("Default").Stages.Count;
			else
				context.CurrentChipStatus.TotalChipWashStages = 0;

			// isInside is set to true so that Monitor does not report a plate until something is
			// ejected.
			CopyConfiguration();
			this.isInside = true;
            this.currentPlateAdaptor = null;
            context.LastError = null;
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);

			SimulatedSleep(3000);

			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.BootDone);
			Logger.Log.Append("Boot done");
		}
        
		/// <summary>
		/// Empty hook called after a successful self-test script run; subclasses can add a check
		/// here.
		/// </summary>
		public virtual void CheckPumpTimeoutWarning()
		{
		}

		/// <summary>
		/// Runs the loaded script to the end and counts the steps so that an error log can report
		/// how far it got. The base SelfTest runs whether or not the script threw.
		/// </summary>
		public override void SelfTest()
		{
			int i = 0;
			try
			{
				// Step is called until it returns false. Each call is one script step, and i ends
				// as the number of completed steps.
				while (context.ScriptRuntime.Domain.Step())
				{
					i++;
				}

				CheckPumpTimeoutWarning();
			}
			catch (Exception ex)
			{
				context.LastException = ex;
				context.LastError = "Self-test script error:\n" + ex.Message;
				context.HasSelfTestErrors = true;
				Logger.Log.AppendError("Self test error: " + ex.ToString() + " Total step: " + i.ToString());
				AppendEvent(IFCEvents.SelfTestError);
			}
			Logger.Log.Append("Self-test done");
			base.SelfTest();
		}

		/// <summary>
		/// Clears the barcode and plate-adaptor state, then marks the tray as out. Because isInside
		/// becomes false, the next Monitor call sets IsPlateIn, which lets a later Load succeed.
		/// </summary>
		public override void Eject()
		{
			context.LastError = null;
			context.CurrentBarcode = null;
			context.ManualBarcode = null;
			context.SkipBarcodeScan = false;
            currentPlateAdaptor = null;
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);
			//eject plate from in to out
			SimulatedSleep(1000);
			this.isInside = false;
			Free();
			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.EjectDone);
			Logger.Log.Append("Eject done");
		}

		/// <summary>
		/// Same as Eject but keeps the barcode and adaptor state, so a paused run can resume with
		/// the same plate. It calls Thread.Sleep directly, so an override of SimulatedSleep does
		/// not change this delay.
		/// </summary>
		public override void EjectPaused()
		{
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);
			//eject plate from in to out               
			Thread.Sleep(1000);
			this.isInside = false;
			Free();
			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.EjectDone);
		}

		/// <summary>
		/// Fails with LoadError when no plate is reported. It does not clear LastError or the
		/// barcode, unlike Load.
		/// </summary>
		public override void LoadPaused()
		{
			if (!context.IsPlateIn)
			{
				context.LastError = "No plate was detected";
				AppendEvent(IFCEvents.LoadError);
				return;
			}
			this.isInside = true;
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);
			SimulatedSleep(3000);
			Free();
			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.LoadDone);
		}

		/// <summary>
		/// Needs context.IsPlateIn, which Monitor sets while the tray is out. On success it assigns
		/// a fixed barcode and, when an RFID reader is configured, refreshes the chip status before
		/// LoadDone.
		/// </summary>
		public override void Load()
        {
			context.LastError = null;
			context.CurrentBarcode = null;
            if (!context.IsPlateIn)
			{
				context.LastError = "No plate was detected";
				AppendEvent(IFCEvents.LoadError);
				Logger.Log.Append("Load error - no plate");
				return;
			}
			this.isInside = true;
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);
			SimulatedSleep(1000);
			Free();
			// The barcode is set after Free(), so status listeners see it only with the following
			// UpdateStatus event.
			context.CurrentBarcode = "1601555555";
			if(context.HardwareConfiguration.RFID != null)
				this.UpdateChipStatusFromRFID();
			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.LoadDone);
			Logger.Log.Append("Load done");

		}


		/// <summary>
		/// On its first successful run it writes a fresh chip image: serial, cleared
		/// prime/load/wash flags, a maximum of 5 wash cycles and today's date. It then lets the
		/// base class read the status. A write failure is recorded in CurrentChipStatus and the
		/// base read is skipped.
		/// </summary>
		public override void UpdateChipStatusFromRFID()
		{
			try
			{
				if (iniFlag)
				{
					WriteRFID("Serials", "1601555555", 0);
					WriteRFID("Prime", 0);
					WriteRFID("Load Mix", 0);
					WriteRFID("CurrentWashCycle", 0);
					WriteRFID("MaxWashCyclesAllowed", 5);
					WriteRFID("WashStep", 0);

					// The date is packed as DDMMYYYY, 8 digits stored by the digit-block
					// WriteRFID.
					String currentDateString = DateTime.Now.Day.ToString("D2") + DateTime.Now.Month.ToString("D2") + DateTime.Now.Year.ToString("D4");
					WriteRFID("ExpireDate", currentDateString);

					iniFlag = false;
				}
			}
			catch (Exception ex)
			{
                context.CurrentChipStatus.ReadError = true;
                context.CurrentChipStatus.LastError = ex.Message;
				return;
			}
			base.UpdateChipStatusFromRFID();
		}

		public override void Close()
		{
			context.LastError = null;
			this.isInside = true;
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);
			SimulatedSleep(1000);
			Free();
			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.CloseDone);
			Logger.Log.Append("Close done");
		}

		public override void LowerTray()
		{
			context.LastError = null;
			this.isInside = true;
			Busy();
			AppendEvent(IFCEvents.UpdateStatus);
			SimulatedSleep(1000);
			Free();
			AppendEvent(IFCEvents.UpdateStatus);
			AppendEvent(IFCEvents.LowerTrayDone);
			Logger.Log.Append("Lower tray done");
		}

		/// <summary>
		/// Marks the plate and interface as present and, when pressure monitoring is on, logs every
		/// sensor pressure and then the temperatures. Whether or not it logs, it ends by posting
		/// MonitorReadDone.
		/// </summary>
		public override void Monitor()
		{
			if (!context.IsPlateIn && !isInside)
			{
				context.IsPlateIn = true;
			}
			context.IsInterfacePlateIn = true;

			if (context.MonitorReadPressure && logEvents)
			{
				// monitorCount is always 0 or more here, so this branch runs on every monitored
				// call.
				if (monitorCount >= 0)
				{
					monitorCount = 0;
					int pressureCount = currentState.AllSensors.Count;
					int adapterPressureCount;
					if (this.currentPlateAdaptor != null)
						adapterPressureCount = currentPlateAdaptor.Ports.Count;
					else
						adapterPressureCount = 0;

					// Sensors fill the first slots and adaptor ports the rest. For example, 5
					// sensors and 2 ports give 7 slots, with the ports at indexes 5 and 6.
					string[] keys = new string[pressureCount + adapterPressureCount];
					decimal[] values = new decimal[pressureCount + adapterPressureCount];
					for (int i = 0; i < pressureCount; i++)
					{
						PressureSensor sensor = currentState.AllSensors[i];
						values[i] = sensor.Pressure;
						keys[i] = sensor.Name;
					}
                    if (this.currentPlateAdaptor != null)
                    {
                        for (int i = 0; i < adapterPressureCount; i++)
                        {
                            PlateAdaptorPort port = currentPlateAdaptor.Ports[i];
                            values[i + pressureCount] = port.Pressure;
                            keys[i + pressureCount] = port.OutputName;
                        }
                    }
					Logger.Log.Append("PressureMonitor", keys, values);
					// Temperatures are read through ReadTemperatureSensor, which in this class
					// returns the heater setpoint for every sensor.
					if (config.Heater != null && config.Heater.TemperatureSensors != null)
					{
						string[] temeratureKeys = new string[config.Heater.TemperatureSensors.Count];
						decimal[] temperatureValues = new decimal[config.Heater.TemperatureSensors.Count];
						for (int i = 0; i < temeratureKeys.Length; i++)
						{
							TemperatureSensor sensor = config.Heater.TemperatureSensors[i];
							temperatureValues[i] = ReadTemperatureSensor(sensor);
							temeratureKeys[i] = sensor.Name;
						}
						Logger.Log.Append("TemperatureMonitor", temeratureKeys, temperatureValues);
					}
				}
				else
				{
					monitorCount++;
				}
			}
			AppendEvent(Events[IFCEvents.MonitorReadDone]);
		}

		/// <summary>
		/// Performs no shutdown work beyond posting ShutdownDone and logging.
		/// </summary>
		public override void ForceShutdown()
		{
			AppendEvent(Events[IFCEvents.ShutdownDone]);
			Logger.Log.Append("Forced shutdown done");
		}

		/// <summary>
		/// Every timed command waits through this method, except EjectPaused and the SetPressure
		/// ramp. A subclass can override it to change how long those commands take.
		/// </summary>
		public virtual void SimulatedSleep(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}

		/// <summary>
		/// Pushes pressures down the tree: regulator to its sensor and valves, regulator to open
		/// isolators, isolator to its valves and open sub-isolators, sub-isolator to its valves. An
		/// open valve takes its parent's pressure and a closed one gets 0. Every valve pressure is
		/// also passed to the plate adaptor by valve name when an adaptor is present.
		/// </summary>
		public virtual void UpdateSimulation()
		{
			//update main tank
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				// because the compression is not actually part of the IFC
				// so if there is a regulator called "compression" the value will be over written
				if (String.Compare(regulator.Name, "Compression", true) != 0)
				{
					if (regulator.Sensor != null)
						regulator.Sensor.Pressure = regulator.Pressure;

					foreach (Valve valve in regulator.Valves)
					{
						// Example: with the regulator at 10 psi, an open valve reads 10 and a
						// closed valve reads 0.
						valve.Pressure = valve.State ? regulator.Pressure : 0;

						if (valve.Sensor != null)
							valve.Sensor.Pressure = valve.Pressure;

                        if (this.currentPlateAdaptor != null)
                            currentPlateAdaptor.SetPressure(valve.Name, valve.Pressure);
					}

					foreach (Isolator isolator in regulator.Isolators)
					{
                        // A closed isolator is not reset, so it keeps its last pressure, and its
                        // valves below keep following that value.
                        if (isolator.State)
                        {
                            if (isolator.Sensor != null)
                                isolator.Sensor.Pressure = regulator.Pressure;

                            isolator.Pressure = regulator.Pressure;
                        }

						// all the valves in the vent chamber will follow the vent switch state
						foreach (Valve valve in isolator.Valves)
						{
							valve.Pressure = valve.State ? isolator.Pressure : 0;

							if (valve.Sensor != null)
								valve.Sensor.Pressure = valve.Pressure;

                            if (this.currentPlateAdaptor != null)
                                currentPlateAdaptor.SetPressure(valve.Name, valve.Pressure);
						}
						//Isolators (Vent, Addition, Extraction)
						foreach (Isolator subIsolator in isolator.Isolators)
						{
                            // Valves under a closed sub-isolator are not recomputed and keep their
                            // previous pressures.
                            if (subIsolator.State)
                            {
                                if (subIsolator.Sensor != null)
                                    subIsolator.Sensor.Pressure = isolator.Pressure;

                                subIsolator.Pressure = isolator.Pressure;
                                foreach (Valve valve in subIsolator.Valves)
                                {
                                    valve.Pressure = valve.State ? subIsolator.Pressure : 0;

                                    if (valve.Sensor != null)
                                        valve.Sensor.Pressure = valve.Pressure;

                                    if (this.currentPlateAdaptor != null)
                                        currentPlateAdaptor.SetPressure(valve.Name, valve.Pressure);
                                }
                            }
						}
					}
				}
			}
		}

        /// <summary>
        /// Returns the heater's set temperature for any sensor, so every sensor reads the current
        /// setpoint.
        /// </summary>
        public virtual decimal ReadTemperatureSensor(TemperatureSensor ts)
		{
			return context.HardwareConfiguration.Heater.Temperature;
		}


		/// <summary>
		/// Any positive setpoint marks the heater enabled; 0 or less disables it.
		/// </summary>
		public virtual void SetHeaterTemperature(decimal temperature)
		{
			HeaterController heater = context.HardwareConfiguration.Heater;
			heater.Temperature = temperature;
			if (temperature > 0.0m)
			{
				isHeaterEnabled = true;
			}
			else
			{
				isHeaterEnabled = false;
			}
		}

		/// <summary>
		/// Checks the segment word against its stored checksum. A mismatch, or any other error, is
		/// thrown again as a plain Exception that carries only the message.
		/// </summary>
		private void ReadRFIDCRCBlock()
		{
			try
			{
				ushort data = this.RFIDCRCData;
				ushort checkSum = this.RFIDCRCCheckSum;
				if (!this.IsCorrectRFIDCRC16(data, checkSum))
				{
					throw new Exception("Invalidate check sum, RFID data might be corrupted!");
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Recomputes the checksum from the current segment word. It must follow every change to
		/// RFIDCRCData, or the next ReadRFIDCRCBlock would throw.
		/// </summary>
		private void WriteRFIDCRCBlock()
		{
			try
			{
				this.RFIDCRCCheckSum = CalculateRFIDCRC16(this.RFIDCRCData);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Writes one bit-field segment: the checksum is verified, the field's bits are cleared,
		/// the content is shifted in, and the checksum is recomputed. The segment's cached Content
		/// is updated only after all of this succeeds.
		/// </summary>
		public override void WriteRFID(string name, ushort content)
		{
			RFIDRecordSegment segment = FindRFIDSegment(name);
			if (segment == null)
			{
				throw new Exception("Name of RFID segment is invalid");
			}
			try
			{
				ReadRFIDCRCBlock();
				ushort data = this.RFIDCRCData;
				//calculate mask
				ushort mask = (ushort)(0xffff);
				// The loop clears the field's bits from an all-ones mask. Example: StartBit 2 and
				// Length 3 remove 0x001C, leaving mask 0xFFE3.
				for (int i = segment.StartBit; i < segment.StartBit + segment.Length; i++)
				{
					mask -= (ushort)(1 << i);
				}
				data &= mask;
				// The content is added after the field is cleared, so it must fit in Length bits
				// to leave neighbouring segments unchanged. Example: content 5 at StartBit 2 adds
				// 0x0014.
				data += (ushort)(content << segment.StartBit);
				this.RFIDCRCData = data;
				WriteRFIDCRCBlock();

				segment.Content = content;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Stores a digit string in a named block. Each character minus '0' becomes one unit of
		/// BitsPerUnit bits, and the units are packed from the low bits of each word upward. index
		/// selects a repeat of the block that is WordLength words long.
		/// </summary>
		public override void WriteRFID(string name, string content, int index)
		{
			RFIDRecordBlock block = FindRFIDBlock(name);
			if (block == null)
			{
				throw new Exception("Invalid RFID block name " + name);
			}
			try
			{
				int startWord = block.StartWord + index * block.WordLength;
				int numOfUnits = block.NumOfUnits;
				if (numOfUnits <= 0) throw new Exception("Invalid RFID block structure " + name);
				// Example: with BitsPerUnit 4 there are 4 units per word, so "1234" packs to 1 +
				// (2<<4) + (3<<8) + (4<<12) = 0x4321.
				int unitsPerWord = 16 / block.BitsPerUnit;
				int numOfBytes = Encoding.ASCII.GetByteCount(content);
				if (numOfBytes > numOfUnits)
				{
					throw new Exception(content + " is too long for RFID block " + numOfUnits);
				}
				byte[] numBuffer = Encoding.ASCII.GetBytes(content);
				for (int i = 0; i < numBuffer.Length; i++)
					numBuffer[i] = (byte)(numBuffer[i] - '0');
				// Only the words the string reaches are written. Units beyond the string in the
				// last word become 0, and later words of the block keep their old contents.
				for (int w = startWord, n = 0; n < numOfUnits && w < startWord + block.WordLength && n < numOfBytes; w++)
				{
					ushort dataOfWord = 0;
					for (int i = 0; i < unitsPerWord && n < numOfBytes; i++, n++)
					{
						ushort b = (ushort)numBuffer[n];
						dataOfWord += (ushort)(b << i * block.BitsPerUnit);
					}
					RFIDBlockBuffer[w] = dataOfWord;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		public override void WriteRFID(string name, string content)
		{
			WriteRFID(name, content, 0);
		}

		/// <summary>
		/// Reads every segment from the checksum-verified word into CurrentChipStatus. Prime and
		/// Load Mix map to true only when their value is exactly 1. Segment names that are not
		/// listed are ignored.
		/// </summary>
		public override void ReadAllChipStatus()
		{
			try
			{
				//read check sum
				ReadRFIDCRCBlock();
				ushort data = this.RFIDCRCData;

				ushort mask = (ushort)0;
				foreach (RFIDRecordSegment segment in config.RFID.CRCBlock.RecordSegments)
				{
					mask = (ushort)0;
					for (int i = segment.StartBit; i < segment.StartBit + segment.Length; i++)
						mask += (ushort)(1 << i);
					// The mask is rebuilt from 0 for each segment, then the field is shifted down.
					// Example: StartBit 2 and Length 3 give mask 0x001C, and data 0x0014 yields 5.
					ushort content = (ushort)((data & mask) >> segment.StartBit);
					switch (segment.Name)
					{
						case "Prime":
							context.CurrentChipStatus.IsPrimed = content == 1 ? true : false;
							break;
						case "Load Mix":
							context.CurrentChipStatus.IsLoaded = content == 1 ? true : false;
							break;
						case "CurrentWashCycle":
							context.CurrentChipStatus.CurrentWash = (int)content;
							break;
						case "MaxWashCyclesAllowed":
							context.CurrentChipStatus.MaxWashAllowed = (int)content;
							break;
						// The stage name is looked up in the "Default" chip life definition by
						// order number and stays null when no stage has that order.
						case "WashStep":
							context.CurrentChipStatus.CurrentStage.Order = (int)content;
							context.CurrentChipStatus.CurrentStage.Name = null;
							ChipLifeDefinition def = context.SoftwareConfiguration.GetChipLifeDefinition("Default");
							foreach (ChipWashStageDefinition stage in def.Stages)
								if (stage.Order == content)
								{
									context.CurrentChipStatus.CurrentStage.Name = stage.Name;
									break;
								}
							break;
						default:
							break;
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Verifies the checksum, extracts the named field, and caches it in the segment's Content
		/// before returning it.
		/// </summary>
		public override ushort? ReadRFIDSegment(string name)
		{
			RFIDRecordSegment segment = FindRFIDSegment(name);
			if (segment == null)
			{
				throw new Exception("Invalid RFID segment name " + name);
			}
			try
			{
				ReadRFIDCRCBlock();
				ushort data = this.RFIDCRCData;

				ushort mask = (ushort)0;
				for (int i = segment.StartBit; i < segment.StartBit + segment.Length; i++)
					mask += (ushort)(1 << i);

				segment.Content = (ushort)((data & mask) >> segment.StartBit);
				return segment.Content;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Reverses the block write: it unpacks NumOfUnits units from the block's words and turns
		/// each back into a character by adding '0'. The result is always NumOfUnits characters
		/// long. Units that were never written read as 0, so they come back as '0'.
		/// </summary>
		public override string ReadRFIDBlock(string name, int index)
		{
			RFIDRecordBlock block = FindRFIDBlock(name);
			if (block == null)
			{
				throw new Exception("Invalid RFID block name " + name);
			}
			try
			{
				int unitCount = block.NumOfUnits;
				// Despite the inline note, this is the number of units per 16-bit word, for
				// example 4 when BitsPerUnit is 4.
				int bitCount = 16 / block.BitsPerUnit;            //bit numbers per word
				int startWord = block.StartWord + index * block.WordLength;
				byte[] intBuffer = new byte[unitCount];
				for (int w = startWord, c = 0; c < unitCount && w < startWord + block.WordLength; w++)
				{
					ushort data = RFIDBlockBuffer[w];
					for (int i = 0; i < bitCount && c < unitCount; i++, c++)
					{
						ushort mask = 0;
						int start = i * block.BitsPerUnit;
						int end = start + block.BitsPerUnit;
						for (int j = start; j < end; j++)
							mask += (ushort)(1 << j);
						intBuffer[c] = (byte)((data & mask) >> start);
					}
				}
				for (int i = 0; i < intBuffer.Length; ++i)
					intBuffer[i] = (byte)(intBuffer[i] + '0');
				return Encoding.ASCII.GetString(intBuffer, 0, unitCount);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		public override string ReadRFIDBlock(string name)
		{
			return ReadRFIDBlock(name, 0);
		}

		/// <summary>
		/// Writes a chip segment requested by the state machine. Value must arrive boxed as a byte,
		/// because unboxing to any other type throws before the try block. On failure the error
		/// goes into the context, MajorError is posted, and the operation stays Started.
		/// </summary>
		public override void SetChipRFID(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			byte value = (byte)sourceEvent.Arguments["Value"];

			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			try
			{
				WriteRFID(name, value);
			}
			catch (Exception ex)
			{
				context.LastErrorTitle = "Write RFID Error";
				context.LastError = string.Format("Unable to write RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
				context.LastException = ex;
				Logger.Log.AppendError(string.Format("Major error - unable to write RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
				AppendEvent(IFCEvents.MajorError);
				return;
			}
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.SetChipRFIDDone);
		}

		/// <summary>
		/// Reads one segment and returns it as an int under "Value". Any failure is reported
		/// through MajorError, and the operation is left Started.
		/// </summary>
		public override void ReadChipRFID(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			int segmentValue;
			try
			{
				ushort? nullableSegmentValue = ReadRFIDSegment(name);
				if (!nullableSegmentValue.HasValue)
				{
					throw new Exception("Empty value for RFID segment " + name);
				}
				segmentValue = nullableSegmentValue.Value;
			}
			catch (Exception ex)
			{
				context.LastErrorTitle = "Read RFID Error";
				context.LastError = string.Format("Unable to read RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
				context.LastException = ex;
				Logger.Log.AppendError(string.Format("Major error - unable to read RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
				AppendEvent(IFCEvents.MajorError);
				return;
			}
			asyncResult.ReturnValues.Add("Value", segmentValue);
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.ReadChipRFIDDone);
		}

		/// <summary>
		/// Sets the state of whatever matches the name: a valve, a valve's pin actuator, an
		/// isolator or a sub-isolator. Each break leaves only the innermost loop, so the search
		/// continues through the remaining isolators and regulators. UpdateSimulation then
		/// recomputes the pressures from valve and isolator states.
		/// </summary>
		public override void SetValve(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			bool state = (bool)sourceEvent.Arguments["State"];
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;

			SimulatedSleep(200);
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				foreach (Valve valve in regulator.Valves)
				{
					if (IsNameMatch(valve, name))
					{
						valve.State = state;
						break;
					}
					else if (valve.Actuator != null && IsNameMatch(valve.Actuator, name)) // it is a pin
					{
						// the valve state will change according to the pin.
                        valve.Actuator.State = state;
                        break;
					}
				}
				foreach (Isolator isolator in regulator.Isolators)
				{
					if (IsNameMatch(isolator, name))
					{
						isolator.State = state;
						break;
					}

					foreach (Valve valve in isolator.Valves)
					{
						if (IsNameMatch(valve, name))
						{
							valve.State = state;
							break;
						}
						else if (valve.Actuator != null && IsNameMatch(valve.Actuator, name))
						{
							// the valve state will change according to the pin.
							valve.Actuator.State = state;
							break;
						}
					}

					foreach (Isolator subIsolator in isolator.Isolators)
					{
						if (IsNameMatch(subIsolator, name))
						{
							subIsolator.State = state;
							break;
						}

						foreach (Valve valve in subIsolator.Valves)
						{
							if (IsNameMatch(valve, name))
							{
								valve.State = state;
								break;
							}
							else if (valve.Actuator != null && IsNameMatch(valve.Actuator, name))
							{
								// the valve state will change according to the pin.
                                valve.Actuator.State = state;
                                break;
							}
						}
					}
				}
			}
			UpdateSimulation();
			asyncResult.State = AsyncOperationState.Completed;
			if (logEvents)
			{
				Logger.Log.Append("ValveSet", 0, name, state);
			}
			AppendEvent(IFCEvents.SetValveDone);
		}



		/// <summary>
		/// Walks the tree the same way as SetValve. A later match overwrites an earlier one, and a
		/// name that matches nothing returns false.
		/// </summary>
		public override void ReadValve(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			SimulatedSleep(200);
			bool state = false;
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				foreach (Valve valve in regulator.Valves)
				{
					if (IsNameMatch(valve, name))
					{
						state = valve.State;
						break;
					}
					//if a pin is requested
					else if (valve.Actuator != null && IsNameMatch(valve.Actuator, name))
					{
						state = valve.Actuator.State;
						break;
					}
				}
				foreach (Isolator isolator in regulator.Isolators)
				{
					if (IsNameMatch(isolator, name))
					{
						state = isolator.State;
						break;
					}

					foreach (Valve valve in isolator.Valves)
					{
						if (IsNameMatch(valve, name))
						{
							state = valve.State;
							break;
						}
						else if (valve.Actuator != null && IsNameMatch(valve.Actuator, name))//if a pin is requested instead of a valve
						{
							state = valve.Actuator.State;
							break;
						}
					}

					foreach (Isolator subIsolator in isolator.Isolators)
					{
						if (IsNameMatch(subIsolator, name))
						{
							state = subIsolator.State;
							break;
						}

						foreach (Valve valve in subIsolator.Valves)
						{
							if (IsNameMatch(valve, name))
							{
								state = valve.State;
								break;
							}
							else if (valve.Actuator != null && IsNameMatch(valve.Actuator, name))//if a pin is requested instead of a valve
							{
								state = valve.Actuator.State;
								break;
							}

						}
					}
				}
			}
			asyncResult.ReturnValues.Add("State", state);
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.ReadValveDone);
		}

		/// <summary>
		/// Returns 0 for unknown names. Matches found later override earlier ones: first the sensor
		/// list, then the tank sensor, then sensors in the regulator tree. For the "compression"
		/// sensor, the CompressionForce setting is used when it exists.
		/// </summary>
		public override void ReadPressure(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			decimal pressure = 0;
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			SimulatedSleep(200);
			foreach (PressureSensor sensor in currentState.PressureSensors)
			{
				if (IsNameMatch(sensor, name))
				{
					if (String.Compare("compression", name, true) == 0 && context.SoftwareConfiguration.ContainsDecimalValue("CompressionForce"))
					{
						pressure = context.SoftwareConfiguration.GetDecimalValue("CompressionForce");
					}
					else
						pressure = sensor.Pressure;
				}
			}
			// The main tank sensor reports a fixed offset below the tank limit. Example:
			// HighPressure 100 reads as 98.
			if (this.currentState.MainTank.Sensor != null && IsNameMatch(currentState.MainTank.Sensor, name))
			{
				pressure = currentState.MainTank.HighPressure - 2m;
			}
		
            //check the pressure of regulator/Isolator if it has a sensor
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				if (regulator.Sensor != null && IsNameMatch(regulator.Sensor, name))
				{
					pressure = regulator.Sensor.Pressure;
					break;
				}
				foreach (Valve valve in regulator.Valves)
				{
					if (valve.Sensor != null && IsNameMatch(valve.Sensor, name))
					{
						pressure = valve.Sensor.Pressure;
						break;
					}
				}
				foreach (Isolator isolator in regulator.Isolators)
				{
					if (isolator.Sensor != null && IsNameMatch(isolator.Sensor, name))
                    {
						pressure = isolator.Sensor.Pressure;
						break;
					}
					foreach (Valve valve in isolator.Valves)
					{
						if (valve.Sensor != null && IsNameMatch(valve.Sensor, name))
						{
							pressure = valve.Sensor.Pressure;
                            break;
						}
					}

					foreach (Isolator subIsolator in isolator.Isolators)
					{
						if (subIsolator.Sensor != null && IsNameMatch(subIsolator.Sensor, name))
						{
							pressure = subIsolator.Sensor.Pressure;
							break;
						}

						foreach (Valve valve in subIsolator.Valves)
						{
							if (valve.Sensor != null && IsNameMatch(valve.Sensor, name))
							{
								pressure = valve.Sensor.Pressure;
								break;
							}
						}
					}
				}
			}
			asyncResult.ReturnValues.Add("Value", pressure);
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.ReadPressureDone);
		}

		/// <summary>
		/// Logs the name and the low and high readings and completes. It changes no simulated
		/// state. LowPressure and HighPressure must still be present as decimals, or the casts
		/// throw.
		/// </summary>
		public override void UpdateRegulatorCalibration(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			decimal lowReading = (decimal)sourceEvent.Arguments["LowReading"];
			decimal highReading = (decimal)sourceEvent.Arguments["HighReading"];
			decimal lowPressure = (decimal)sourceEvent.Arguments["LowPressure"];
			decimal highPressure = (decimal)sourceEvent.Arguments["HighPressure"];
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			SimulatedSleep(200);

			if (logEvents)
			{
				Logger.Log.Append("RegulatorCalibrationSet", name, lowReading, highReading);
			}
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.UpdateRegulatorCalibrationDone);
		}

		/// <summary>
		/// Sets a regulator's pressure either at once or in a timed ramp, then completes the
		/// operation and always posts SetPressureDone, even when no regulator matches the name. The
		/// ramp rate comes from the event's "Rate" or else from context.RegulatorRampRate.
		/// </summary>
		public override void SetPressure(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			decimal value = (decimal)sourceEvent.Arguments["Value"];
			// Rates of 0.1 or less, or 100 or more, set the pressure directly in one step.
			decimal rampUpRate = this.context.RegulatorRampRate;
			if (sourceEvent.Arguments.ContainsKey("Rate"))
				rampUpRate = (decimal)sourceEvent.Arguments["Rate"];
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				if (IsNameMatch(regulator, name))
				{
					//no special rate indicates a fast set, no ramp up needed.
					if (rampUpRate <= 0.1m || rampUpRate >= 100.0m)
					{
						regulator.Pressure = value;
						UpdateSimulation();
					}
					else
					{
						//ramp set will set the pressure in steps, updating the pressure sensor after each step
						decimal currentPressure;
						if (regulator.Sensor != null)
						{
							currentPressure = regulator.Sensor.Pressure;
						}
						else
						{
							currentPressure = regulator.Pressure;
						}
						// The ramp starts from the regulator sensor's reading when there is a
						// sensor, otherwise from the stored regulator pressure.
						decimal delta = value - currentPressure;

						decimal estimateTimeNeeded = Math.Abs(delta) / rampUpRate;

						// Steps are 250 ms apart. Example: going from 0 to 10 psi at 2 psi/s takes
						// 5 s, giving 20 steps of 0.5 psi. Math.Round on a decimal rounds halves
						// to the even value.
						int numStep = (int)Math.Round(estimateTimeNeeded / (250 * 0.001m));
						// Ramps that would need one step or fewer are applied directly.
						if (numStep <= 1)
						{
							regulator.Pressure = value;
							UpdateSimulation();
						}
						else
						{
							//steps in psi
							decimal stepSize = delta / numStep;
							decimal nextValue = currentPressure;
							if (delta > 0.0m)
							{
								// Math.Min and Math.Max clamp the final step to the target. Each
								// step calls UpdateSimulation, so sensors and valves follow the
								// ramp. The sleep is Thread.Sleep, not SimulatedSleep.
								while (nextValue < value)
								{
									nextValue = Math.Min(value, stepSize + nextValue);
									regulator.Pressure = nextValue;
									UpdateSimulation();
									Thread.Sleep(250);
								}
							}
							else
							{
								while (nextValue > value)
								{
									nextValue = Math.Max(value, stepSize + nextValue);
									regulator.Pressure = nextValue;
									UpdateSimulation();
									Thread.Sleep(250);
								}
							}
						}
					}
					if (logEvents)
					{
						Logger.Log.Append("PressureSet", "Set_" + regulator.Name.ToLower(), value, rampUpRate);
					}
				}
			}
			{
				AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
				asyncResult.State = AsyncOperationState.Started;
				SimulatedSleep(200);
				asyncResult.State = AsyncOperationState.Completed;
				AppendEvent(IFCEvents.SetPressureDone);
			}
		}

		/// <summary>
		/// A value of 0 turns the heater off and bypasses the limit check. Any other value above
		/// UpperLimit throws before the operation is marked Started, and no done event is posted.
		/// </summary>
		public override void SetTemperature(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			decimal temperature = (decimal)sourceEvent.Arguments["Value"];
            if (temperature != 0.0m && temperature>context.HardwareConfiguration.Heater.UpperLimit)
            {
				throw new Exception(string.Format("Temperature should be between {0}ºC and {1}ºC", context.HardwareConfiguration.Heater.LowerLimit, context.HardwareConfiguration.Heater.UpperLimit));
            }
			context.HardwareConfiguration.Heater.Temperature = temperature;
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			SimulatedSleep(200);
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.SetTemperatureDone);
		}
		public override void ReadTemperature(int commandID, StateMachine.TriggerEvent sourceEvent)
		{
			string name = (string)sourceEvent.Arguments["Name"];
			TemperatureSensor sensor = FindTemperatureSensor(name);
			AsyncOperationResult asyncResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
			asyncResult.State = AsyncOperationState.Started;
			SimulatedSleep(200);

			// Returns the heater setpoint for any sensor name.
			asyncResult.ReturnValues.Add("Value",context.HardwareConfiguration.Heater.Temperature );
			asyncResult.State = AsyncOperationState.Completed;
			AppendEvent(IFCEvents.ReadTemperatureDone);
		}

		/// <summary>
		/// Restores the valve, pin, isolator, regulator and heater values that SaveIFCState stored,
		/// looking each up by name. With no saved state it switches everything off and zeroes it
		/// instead. UpdateSimulation then recomputes pressures, and the time spent paused is added
		/// to the run timers.
		/// </summary>
		public override void LoadIFCState()
		{
			if (context.IFCState != null)
			{
				foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
				{
					// The Compression regulator's pressure is not restored, but the valves and
					// isolators under it are.
					if (String.Compare(regulator.Name, "Compression", true) != 0)
						regulator.Pressure = context.IFCState.RegulatorPressures[regulator.Name];
					foreach (Valve valve in regulator.Valves)
					{
						valve.State = context.IFCState.ValveStates[valve.Name];
						if (valve.Actuator != null)
							valve.Actuator.State = context.IFCState.PinStates[valve.Actuator.Name];
					}
					foreach (Isolator isolator in regulator.Isolators)
					{
						isolator.State = context.IFCState.IsolatorStates[isolator.Name];
						foreach (Valve valve in isolator.Valves)
						{
							valve.State = context.IFCState.ValveStates[valve.Name];
							if (valve.Actuator != null)
								valve.Actuator.State = context.IFCState.PinStates[valve.Actuator.Name];
						}
						foreach (Isolator subIsolator in isolator.Isolators)
						{
							subIsolator.State = context.IFCState.IsolatorStates[subIsolator.Name];
							foreach (Valve valve in subIsolator.Valves)
							{
								valve.State = context.IFCState.ValveStates[valve.Name];
								if (valve.Actuator != null)
									valve.Actuator.State = context.IFCState.PinStates[valve.Actuator.Name];
							}
						}
					}
				}

				if (this.context.HardwareConfiguration.Heater != null)
				{
					HeaterController heater = this.context.HardwareConfiguration.Heater;
					// The heater goes through SetHeaterTemperature so that its enabled flag
					// follows the restored value.
					this.SetHeaterTemperature(context.IFCState.Temperatures[heater.Name]);
				}

				context.CurrentSleepOperation = context.IFCState.SleepOperation;

			}
			else
			{
				// The reset leaves the Compression regulator and everything under it unchanged.
				foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
				{
					// because the compression is not actually part of the IFC
					// so if there is a regulator called "compression" the value will be over written
					if (String.Compare(regulator.Name, "Compression", true) != 0)
					{
						regulator.Pressure = 0;

						foreach (Valve valve in regulator.Valves)
						{
							valve.State = false;
							valve.Pressure = 0;

							if (valve.Actuator != null)
							{
								valve.Actuator.State = false;
							}

							if (valve.Sensor != null)
								valve.Sensor.Pressure = 0;
						}

						foreach (Isolator isolator in regulator.Isolators)
						{
							isolator.State = false;
							isolator.Pressure = 0;

							if (isolator.Sensor != null)
								isolator.Sensor.Pressure = 0;


							foreach (Valve valve in isolator.Valves)
							{
								valve.State = false;
								valve.Pressure = 0;

								if (valve.Actuator != null)
								{
									valve.Actuator.State = false;
								}

								if (valve.Sensor != null)
									valve.Sensor.Pressure = 0;
							}

							foreach (Isolator subIsolator in isolator.Isolators)
							{
								subIsolator.State = false;
								subIsolator.Pressure = 0;

								if (subIsolator.Sensor != null)
									subIsolator.Sensor.Pressure = 0;

								foreach (Valve valve in subIsolator.Valves)
								{
									valve.State = false;
									valve.Pressure = 0;

									if (valve.Actuator != null)
									{
										valve.Actuator.State = false;
									}

									if (valve.Sensor != null)
										valve.Sensor.Pressure = 0;
								}
							}



						}

					}
				}

				context.CurrentSleepOperation = null;
			}
			UpdateSimulation();
            
			// Example: a 90 s pause adds 90 to both pause totals and moves ScriptEndTime and
			// StepEndTime 90 s later.
			if (context.LastPauseTime != DateTime.MinValue)
			{
				int secondsPaused = (int)(DateTimeHelper.LocalTime - context.LastPauseTime).TotalSeconds;
				context.CumulatedPauseTime += secondsPaused;
				context.CumulatedStepPauseTime += secondsPaused;
				context.ScriptEndTime = context.ScriptEndTime.AddSeconds(secondsPaused);
				context.StepEndTime = context.StepEndTime.AddSeconds(secondsPaused);
			}
			AppendEvent(IFCEvents.IFCStateLoaded);
		}

		/// <summary>
		/// Records the heater temperature, regulator pressures and all valve, pin and isolator
		/// states into a new IFCState, switching each off as it goes. It then stamps LastPauseTime
		/// so LoadIFCState can measure how long the pause lasted.
		/// </summary>
		public override void SaveIFCState()
		{
			context.IFCState = new IFCState();

			if (this.context.HardwareConfiguration.Heater != null)
			{
				HeaterController heater = this.context.HardwareConfiguration.Heater;
				context.IFCState.Temperatures.Add(heater.Name, heater.Temperature);
				SetHeaterTemperature(0.0m);
			}

			// The Compression regulator's pressure is neither saved nor zeroed, matching
			// LoadIFCState, which does not restore it.
			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				if (String.Compare(regulator.Name, "Compression", true) != 0)
				{
					context.IFCState.RegulatorPressures.Add(regulator.Name, regulator.Pressure);
					regulator.Pressure = 0;
				}
			}

			// This runs while the valves are still in their saved states, so open valves and open
			// isolators drop to 0 before they are closed below.
			UpdateSimulation();

			foreach (PressureRegulator regulator in currentState.MainTank.Regulators)
			{
				foreach (Valve valve in regulator.Valves)
				{
					context.IFCState.ValveStates.Add(valve.Name, valve.State);
					valve.State = false;
					if (valve.Actuator != null)
					{
						context.IFCState.PinStates.Add(valve.Actuator.Name, valve.Actuator.State);
						valve.Actuator.State = false;
					}
				}
				foreach (Isolator isolator in regulator.Isolators)
				{
					context.IFCState.IsolatorStates.Add(isolator.Name, isolator.State);
					isolator.State = false;
					foreach (Valve valve in isolator.Valves)
					{
						context.IFCState.ValveStates.Add(valve.Name, valve.State);
						valve.State = false;
						if (valve.Actuator != null)
						{
							context.IFCState.PinStates.Add(valve.Actuator.Name, valve.Actuator.State);
							valve.Actuator.State = false;
						}
					}
					foreach (Isolator subIsolator in isolator.Isolators)
					{
						context.IFCState.IsolatorStates.Add(subIsolator.Name, subIsolator.State);
						subIsolator.State = false;
						foreach (Valve valve in subIsolator.Valves)
						{
							context.IFCState.ValveStates.Add(valve.Name, valve.State);
							valve.State = false;
							if (valve.Actuator != null)
							{
								context.IFCState.PinStates.Add(valve.Actuator.Name, valve.Actuator.State);
								valve.Actuator.State = false;
							}
						}
					}
				}
				if (this.context.HardwareConfiguration.Heater != null)
        		{
					// This context value is written once for every regulator while a heater
					// exists.
					context["SaveIFCStateAnilPlateTemperature"] = 25.0m;
				}


            }
			if (this.context.HardwareConfiguration.RFID != null)
				LogChipRunRFID();
			context.IFCState.SleepOperation = context.CurrentSleepOperation;
			// LoadIFCState measures the pause from this time.
			context.LastPauseTime = DateTimeHelper.LocalTime;
			AppendEvent(IFCEvents.IFCStateSaved);
		}
	}
}
