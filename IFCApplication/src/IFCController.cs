/*
 * IFCController runs the instrument hardware behind the application's state machine. Boot creates
 * and opens the board, DIO and barcode reader, loads configuration and calibration, sets every
 * regulator output off, starts the on-board tank and regulator tasks, and waits for tank pressure;
 * every other method relies on those objects, so Boot has to run first. The tray operations
 * (Close, Load, Eject, LowerTray) move the pistons and capture barcodes, Monitor samples the
 * presence sensors and watches for tank leaks, and the script methods take their arguments from a
 * TriggerEvent and report through an AsyncOperationResult. Failures are recorded in
 * context.LastError, LastErrorTitle and LastException and raised as events. SaveIFCState and
 * LoadIFCState store and restore outputs across a pause.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Logger;
using AutomationInterface;
using ScriptEngine;
using StateMachine;

namespace IFCApplication
{
    /// <summary>
    /// Gives the simulation base class real hardware behaviour. It uses the base members config,
    /// context, keepPortPressurized, the RFID CRC fields and the Find* lookups, and reports
    /// progress only through AppendEvent.
    /// </summary>
    public class IFCController : IFCSimulation
    {
        /// <summary>
        /// Created and opened in Boot and closed in Exit, so it is null before Boot has run.
        /// </summary>
        protected IFCInterface.IFCBoard board;
        /// <summary>
        /// Digital I/O device that drives the board reset line and the barcode reader's power and
        /// light lines.
        /// </summary>
        protected IFCInterface.DIO dio;
        /// <summary>
        /// Opened in Boot. Close and Load discard stale reads before retracting the tray, then
        /// fetch the barcode seen while it moved.
        /// </summary>
        protected IFCInterface.BarcodeReader barcodeReader;

        /// <summary>
        /// Starts true and is cleared in Boot when any regulator is named "compression"
        /// (case-insensitive). At the end of boot it chooses between cycling the pistons and
        /// writing the CompressionForce pressure.
        /// </summary>
        private bool useManualRegulator = true;
        /// <summary>
        /// Counts Monitor calls while MonitorReadPressure is on. Logging happens when the count has
        /// reached 2, after which it resets to 0, so sensors are logged on every third call.
        /// </summary>
        private int monitorCount = 0;

        /// <summary>
        /// Looked up by name ("Shuttle") in Boot. Extending it moves the tray out (Eject) and
        /// retracting it moves the tray in (Close, Load).
        /// </summary>
        internal IFCInterface.PistonActuator trayPiston;
        /// <summary>
        /// Looked up by name ("Z") in Boot. Load raises it onto the chip; Eject and LowerTray lower
        /// it.
        /// </summary>
        internal IFCInterface.PistonActuator zPiston;
        /// <summary>
        /// Read by Load to require a chip and by Monitor to set context.IsPlateIn, unless
        /// forceIsPlateIn overrides it.
        /// </summary>
        internal IFCInterface.PositionSensor chipPresenceSensor;
        /// <summary>
        /// Load refuses to proceed without it, and Boot reports a separate boot-done event when it
        /// is missing.
        /// </summary>
        internal IFCInterface.PositionSensor interfacePlatePresenceSensor;

        /// <summary>
        /// In Load, a true reading means the wrong orientation. The way it is read depends on
        /// whether its Type is "Optical".
        /// </summary>
        internal IFCInterface.PositionSensor chipOrientationSensor;
        /// <summary>
        /// Set by the "pump_timeout" board message and cleared at the start of Boot. It is the only
        /// way out of Boot's wait for tank pressure.
        /// </summary>
        internal bool hasPumpTimeout = false;
        /// <summary>
        /// Set by the "pump_timeout_wn" and "timeout_preach" board messages;
        /// CheckPumpTimeoutWarning reads it to add a message to context.Errors.
        /// </summary>
        internal bool hasPumpTimeoutWarning = false;
        /// <summary>
        /// While true, Monitor reports a plate present without reading the sensor. Load sets it
        /// once the barcode checks pass; Boot, Eject and LowerTray clear it.
        /// </summary>
        internal bool forceIsPlateIn = false;
        /// <summary>
        /// Set by the "heater_cut_off" board message and cleared at the start of Boot.
        /// </summary>
        internal bool heaterCutOff = false;
        /// <summary>
        /// Records whether the last SetHeaterTemperature call left the heater on, meaning a
        /// temperature above zero and not below the lower limit.
        /// </summary>
        private bool isHeaterEnabled = false;

        /// <summary>
        /// Sliding window of tank pressure readings taken while the pump is off, oldest first;
        /// MonitorTankLeak compares its first and last entries.
        /// </summary>
        List<decimal> TankPressures = new List<decimal>();
        /// <summary>
        /// Refreshed from the board on every MonitorTankLeak call. CheckPumpTimeoutWarning waits
        /// while it reads On.
        /// </summary>
        IFCInterface.PumpState CurrentPumpState=IFCInterface.PumpState.Off;
        /// <summary>
        /// Pump state seen on the previous sample. When it differs from the current state, the leak
        /// window restarts.
        /// </summary>
        IFCInterface.PumpState LastPumpState=IFCInterface.PumpState.Off;
        /// <summary>
        /// Latches after a leak has been logged, so one window produces one log line. It resets
        /// whenever the window is cleared.
        /// </summary>
        bool leak_detected = false;
        /// <summary>
        /// Static and not assigned here, so it holds its default false. When true, Boot skips the
        /// magic-number and serial checks, uses a fixed serial, and falls back to a default
        /// calibration instead of reading the EEPROM.
        /// </summary>
        static bool ignoreBoardCalibration;

        /// <summary>
        /// Only passes the context to the base class; no hardware is touched until Boot.
        /// </summary>
        public IFCController(AppContext context) : base(context) { }

        /// <summary>
        /// If the warning flag is already set, adds the message to context.Errors at once.
        /// Otherwise it blocks, polling once a second while CurrentPumpState is On, and checks the
        /// flag again. CurrentPumpState is only updated by MonitorTankLeak, so the wait ends only
        /// while Monitor keeps running on another thread.
        /// </summary>
        public override  void CheckPumpTimeoutWarning()
        {
            // The timeout is taken from the configured pump timeout and shown in seconds.
            string message = string.Format("The pump was unable to pressurize the tank to maximum required level in {0}secs",config.MainTank.Pump.Timeout);
            if (hasPumpTimeoutWarning)
            {
                context.Errors.Add(message);
                return;
            }

            while (CurrentPumpState == IFCInterface.PumpState.On)
                Thread.Sleep(1000);

            if (hasPumpTimeoutWarning)
                context.Errors.Add(message);
        }

        public override void Boot()
        {
            // Busy is matched by Free in the finally block, so every early return below still
            // frees the controller and sends a status update.
            Busy();
            AppendEvent(IFCEvents.UpdateStatus);

            hasPumpTimeout = false;
            heaterCutOff = false;
  
            try
            {
                // Uses the configuration file on disk when present. Otherwise it builds the
                // default configuration and saves it, so the next boot finds a file.
                string hardwareConfigurationFile = PathManager.HardwareConfigurationFile;
                if (File.Exists(hardwareConfigurationFile))
                {
                    Log.Append("Hardware configuration file found on hard drive");
                    context.HardwareConfiguration = IFCInterface.Storage.LoadXml(typeof(IFCInterface.HardwareConfiguration), hardwareConfigurationFile) as IFCInterface.HardwareConfiguration;
                    // AfterLoad runs after XML deserialization, before the configuration is used.
                    context.HardwareConfiguration.AfterLoad();
                }

                else
                {
                    Log.AppendError("Hardware configuration file missing - using default");
                    context.HardwareConfiguration = IFCInterface.HardwareConfiguration.CreateDefaultConfiguration();
                    IFCInterface.Storage.SaveXml(context.HardwareConfiguration, hardwareConfigurationFile);
                }

                // From here on, config and context.HardwareConfiguration are the same object, and
                // every other method reads hardware definitions through config.
                config = context.HardwareConfiguration;

                // boards
                board = new IFCInterface.IFCBoard(config);
                dio = new IFCInterface.DIO();

                // barcode
                barcodeReader = new IFCInterface.BarcodeReader(config);

                // open boards
                board.Open();
                // The handlers are attached after Open. Board messages such as pump timeouts then
                // reach board_MessageReceived for the rest of the session.
                board.MessageReceived += board_MessageReceived;
                board.InvalidMessageReceived += board_InvalidMessageReceived;
                barcodeReader.Open();
                dio.Open();

                // Pulses the board reset line low for 200 ms and back high. The controller then
                // waits BootDelay plus 6 seconds for the board to restart; for example, a
                // BootDelay of 4 means a 10 second wait.
                dio.SetOutput(config.BoardResetLine, false);
                Thread.Sleep(200);
                dio.SetOutput(config.BoardResetLine, true);
                Thread.Sleep((config.BootDelay + 6) * 1000);

                // Sets the barcode power line low and the light line high. Exit sets the power
                // line high again.
                dio.SetOutput(config.BarcodeReaderPowerLine, false);
                dio.SetOutput(config.BarcodeReaderLightLine, true);

                // verify board
                board.SetEchoMode(false);
                board.VerifyEcho();

                // Stays 0 when calibration is ignored, so the later remapping for one board type
                // is skipped.
                ushort magicNumber = 0;
                if (ignoreBoardCalibration == false)
                {
                    magicNumber = board.ReadMagicNumber();
                    // Only these two values are accepted. Any other value aborts the boot with a
                    // MajorError that shows the value read.
                    if (magicNumber == 0x4731 || magicNumber == 0x9148)
                    {
                        context.BoardSerialNumber = board.ReadBoardSerialNumber();
                        // The serial number is only checked when it is 16 or 17 characters long;
                        // serials of other lengths continue unchecked.
                        if (context.BoardSerialNumber.Length == 17 || context.BoardSerialNumber.Length == 16)
                        {
                            // The serial must split on '-' into at least three parts with a
                            // numeric third part. For example, "IFCBOARD-01-0001" parses to 1,
                            // while a missing part or a non-numeric third part throws and aborts
                            // the boot below.
                            string[] tokens = context.BoardSerialNumber.Split('-');
                            try
                            {
                                string mainModel = tokens[0];
                                string version = tokens[1];
                                int boardSerialNumber = int.Parse(tokens[2]);
                            }
                            catch
                            {
                                context.LastErrorTitle = "Unable to boot";
                                context.LastError = "Board serial number is invalid - " + context.BoardSerialNumber;
                                AppendEvent(IFCEvents.MajorError);
                                Log.AppendError(context.LastError);
                                // Returning here still runs the finally block, so the controller
                                // is freed without a BootDone event.
                                return;
                            }
                        }
                    }
                    else
                    {
                        // wrong board magic number
                        context.LastErrorTitle = "Unable to boot";
                        context.LastError = "Calibration flag was not found - instead got " + magicNumber.ToString();
                        AppendEvent(IFCEvents.MajorError);
                        Log.AppendError("Calibration flag was not found");
                        return;
                    }
                }
                else
                {
                    // A fixed serial is used so the calibration file path below can still be
                    // built.
                    context.BoardSerialNumber = "IFCBOARD-01-0001";
                }

                context.SoftwareVersion = VersionParser.Parse(System.Reflection.Assembly.GetExecutingAssembly());

                LoadSoftwareConfiguration();
                LoadNetworkConfiguration();
                LoadGroupMembershipConfiguration();

                // Reads the instrument serial and last self-check date from the registry. The
                // serial falls back to "IFC-0001" when the value is absent, while the date may be
                // null.
                context.SoftwareConfiguration.SerialNumber = (string)Microsoft.Win32.Registry.GetValue(PathManager.RegistryRoot, "InstrumentSerialNumber", "IFC-0001");
                context.LastSelfCalDate = (string)Microsoft.Win32.Registry.GetValue(PathManager.RegistryRoot, "SystemCheckDate", null);
                GetInstruSerials();
                // The stage count comes from the "Default" chip life definition and is only used
                // when RFID is configured.
                if (context.HardwareConfiguration.RFID != null)
                    context.CurrentChipStatus.TotalChipWashStages = context.SoftwareConfiguration.GetChipLifeDefinition("Default").Stages.Count;
                else
                    context.CurrentChipStatus.TotalChipWashStages = 0; // if rfid is disabled don't shown a white screen for an undefined time
              
                IFCInterface.HardwareCalibrationConfiguration calConfig = null;

                // The board serial replaces the %BOARDSERIAL% placeholder, so each board keeps its
                // own calibration file. The file on disk takes precedence, then the EEPROM unless
                // calibration is ignored, then a default.
                string boardCalibrationFile = PathManager.CalibrationConfigurationFile.Replace("%BOARDSERIAL%", context.BoardSerialNumber);
                if (File.Exists(boardCalibrationFile))
                {
                    calConfig = IFCInterface.HardwareCalibrationConfiguration.Load(boardCalibrationFile);
                }
                else if (ignoreBoardCalibration == false)
                {
                    // Reads up to 1024 bytes from the EEPROM and copies exactly the bytes
                    // returned, so the parser sees no trailing zeros.
                    byte[] buffer = new byte[1024];
                    int bytesRead = board.LoadStreamFromEEPROM(buffer);
                    byte[] dataRead = new byte[bytesRead];
                    Array.Copy(buffer, dataRead, bytesRead);

                    calConfig = IFCInterface.HardwareCalibrationConfiguration.LoadEEPROM(dataRead);

                    // Only for boards reporting 0x4731, sensor calibrations are moved to new
                    // channels by name: names 0 to 5 map to channels 4, 5, 3, 2, 0 and 1, and
                    // other names keep their channel. Each name must parse as an integer, or
                    // int.Parse throws and the boot fails.
                    if (magicNumber == 0x4731)
                    {
                        foreach (IFCInterface.PressureSensorCalibration cal in calConfig.Sensors)
                        {
                            switch (int.Parse(cal.Name))
                            {
                                case 0: cal.Channel = 4; break;
                                case 1: cal.Channel = 5; break;
                                case 2: cal.Channel = 3; break;
                                case 3: cal.Channel = 2; break;
                                case 4: cal.Channel = 0; break;
                                case 5: cal.Channel = 1; break;
                            }
                        }
                    }

                    // Saving the EEPROM result means later boots load the file and skip the EEPROM
                    // read and remapping.
                    calConfig.Save(boardCalibrationFile);
                }
                else
                    calConfig= IFCInterface.HardwareCalibrationConfiguration.CreateDefaultConfiguration();  

                // Calibration is applied before any pressure is converted or written, because the
                // task parameters and regulator writes below depend on it.
                config.ApplyCalibration(calConfig);

                context.FirmwareVersion = board.GetFirmwareVersionNumber().ToString();

                // The system purge valve is opened and given 500 ms before the regulator outputs
                // are set.
                if (config.MainTank.SystemPurgeValve != null)
                {
                    WriteValve(config.MainTank.SystemPurgeValve, true);
                    Thread.Sleep(500);
                }
				
                // For each regulator, drives every valve, valve actuator and isolator off, plus
                // the valves and isolators nested one level inside each isolator. The same pass
                // detects the compression regulator.
                foreach (IFCInterface.PressureRegulator r in config.MainTank.Regulators)
                {
                    if (string.Compare(r.Name,"compression",true)==0)
                        this.useManualRegulator = false;

                    foreach (IFCInterface.Valve v in r.Valves)
                    {
                        if (v.Actuator != null)
                            board.SetDigitalOuput(v.Actuator.Port, v.Actuator.Channel, false);
                        board.SetDigitalOuput(v.Port, v.Channel, false);
                    }
                    foreach (IFCInterface.Isolator iso in r.Isolators)
                    {
                        board.SetDigitalOuput(iso.Port, iso.Channel, false);
                        foreach (IFCInterface.Valve v in iso.Valves)
                        {
                            if (v.Actuator != null)
                                board.SetDigitalOuput(v.Actuator.Port, v.Actuator.Channel, false);
                            board.SetDigitalOuput(v.Port, v.Channel, false);
                        }
                        foreach (IFCInterface.Isolator iso2 in iso.Isolators)
                        {
                            board.SetDigitalOuput(iso2.Port, iso2.Channel, false);
                            foreach (IFCInterface.Valve v in iso2.Valves)
                            {
                                if (v.Actuator != null)
                                    board.SetDigitalOuput(v.Actuator.Port, v.Actuator.Channel, false);
                                board.SetDigitalOuput(v.Port, v.Channel, false);
                            }
                        }
                    }
                }

                // Arguments for the board's "tank" task, in the order the board receives them:
                // low, high and essential-high pressures converted to sensor voltages, pump
                // timeout, purge timeout, sensor channel, pump port and channel, and purge valve
                // port and channel.
                List<IFCInterface.MessageParameter> parameters = new List<IFCInterface.MessageParameter>();
                parameters.Add(new IFCInterface.DecimalParameter(config.MainTank.Sensor.PressureToVoltage(config.MainTank.LowPressure)));
                parameters.Add(new IFCInterface.DecimalParameter(config.MainTank.Sensor.PressureToVoltage(config.MainTank.HighPressure)));
                parameters.Add(new IFCInterface.DecimalParameter(config.MainTank.Sensor.PressureToVoltage(config.MainTank.EssentialHighPressure)));
                parameters.Add(new IFCInterface.IntParameter(config.MainTank.Pump.Timeout));
                parameters.Add(new IFCInterface.IntParameter(config.MainTank.PurgeTimeout));
                parameters.Add(new IFCInterface.IntParameter(config.MainTank.Sensor.Channel));
                parameters.Add(new IFCInterface.CharParameter(config.MainTank.Pump.Port));
                parameters.Add(new IFCInterface.IntParameter(config.MainTank.Pump.Channel));
                parameters.Add(new IFCInterface.CharParameter(config.MainTank.PurgeValve.Port));
                parameters.Add(new IFCInterface.IntParameter(config.MainTank.PurgeValve.Channel));

                board.EnableTask("tank", parameters);

                // Each regulator gets its own "reg" task with the tank-sensor voltages for 5.0 and
                // 7.0, the tank sensor channel, and the regulator's power port and channel.
                foreach (IFCInterface.PressureRegulator r in config.MainTank.Regulators)
                {
                    parameters = new List<IFCInterface.MessageParameter>();
                    parameters.Add(new IFCInterface.DecimalParameter(config.MainTank.Sensor.PressureToVoltage(5.0m)));
                    parameters.Add(new IFCInterface.DecimalParameter(config.MainTank.Sensor.PressureToVoltage(7.0m)));

                    parameters.Add(new IFCInterface.DecimalParameter(config.MainTank.Sensor.Channel));
                    parameters.Add(new IFCInterface.CharParameter(r.PowerPort));
                    parameters.Add(new IFCInterface.IntParameter(r.PowerChannel));
                    board.EnableTask("reg", parameters);
                }
				
                // WriteRegulator clamps to at least 1.0, so "zero" here actually writes the
                // voltage for 1.0.
                foreach (IFCInterface.PressureRegulator r in config.MainTank.Regulators)
                {
                    WriteRegulator(r, 0.0m);
                }

                // These lookups are by name, so the hardware configuration must define these
                // pistons and sensors for Load, Eject and Monitor to work.
                trayPiston = config.FindPistonActuator("Shuttle");
                zPiston = config.FindPistonActuator("Z");
                chipPresenceSensor = config.FindPositionSensor("ChipPresence");
                chipOrientationSensor = config.FindPositionSensor("ChipOrientation");
                interfacePlatePresenceSensor = config.FindPositionSensor("InterfacePlatePresence");

                // Waits once a second until the tank reaches LowPressure. The only exit is a
                // pump_timeout message, which sets hasPumpTimeout; boot then returns without a
                // BootDone event after the handler has already raised MajorError.
                while (ReadSensor(config.MainTank.Sensor) < config.MainTank.LowPressure)
                {
                    Thread.Sleep(1000);
                    if (this.hasPumpTimeout == true)
                        return;
                }

                // Without a compression regulator, the Z piston is lowered first, and a failure
                // there aborts the boot. Then the tray is retracted and Z is cycled up and down.
                // Failures in that second group are only logged, and the boot continues.
                if (useManualRegulator)
                {
                    // ensure both are down
                    MovePiston(zPiston, false);
                    try
                    {
                        MovePiston(trayPiston, false);
                        MovePiston(zPiston, true);
                        MovePiston(zPiston, false);
                    }
                    catch (Exception ex)
                    {
                        Log.AppendError("Close tray error while booting: " + ex.ToString());
                    }
                }
                else
                {
                    // With a compression regulator, the first one found is set to the configured
                    // CompressionForce instead of moving any piston.
                    foreach (IFCInterface.PressureRegulator r in config.MainTank.Regulators)
                    {
                        if (string.Compare(r.Name,"compression",true)==0)
                        {
                            WriteRegulator(r, context.SoftwareConfiguration.GetDecimalValue("CompressionForce"));
                            break;
                        }
                    }
                }

                if (context.HardwareConfiguration.RFID != null)
                {
                    // The CRC block addresses are copied into the base fields that the RFID read
                    // and write methods use.
                    RFIDCRCCheckSumAddress = context.HardwareConfiguration.RFID.CRCBlock.CheckSum;
                    RFIDCRCDataAddress = context.HardwareConfiguration.RFID.CRCBlock.Data;
                }

                if (context.HardwareConfiguration.Heater != null)
                    SetHeaterTemperature(0.0m);

                // Clears the plate override so the presence sensor is read directly. A missing
                // interface plate or a chip still inside selects the alternative boot-done event.
                forceIsPlateIn = false;
                bool isplateIn = ReadPosition(this.chipPresenceSensor);

                if (ReadPosition(interfacePlatePresenceSensor) == false || isplateIn == true)
                    AppendEvent(IFCEvents.BootDoneInterfacePlateMissingOrPlateInside);
                else
                    AppendEvent(IFCEvents.BootDone);


                Logger.Log.Append(Logger.LogEventLevel.VeryVerbose, "System boot done");
            }
            catch (Exception ex)
            {
                // Any exception during boot, including hardware or file errors, becomes a
                // MajorError with the full exception text.
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to boot";
                context.LastException = ex;
                Logger.Log.AppendError("Boot error: " + ex.ToString());
                AppendEvent(IFCEvents.MajorError);
            }
            finally
            {
                Free();
                AppendEvent(IFCEvents.UpdateStatus);
            }
        }

        /// <summary>
        /// Board messages that fail to parse are only logged.
        /// </summary>
        void board_InvalidMessageReceived(object sender, EventArgs e)
        {
            Logger.Log.AppendError("Invalid message received");
        }

        /// <summary>
        /// Dispatches on the board message name; unrecognised names are ignored. Pump timeout and
        /// both heater faults raise MajorError. The two pump warnings only set
        /// hasPumpTimeoutWarning and log, with no event.
        /// </summary>
        void board_MessageReceived(object sender, IFCInterface.MessageEventArgs e)
        {
            if (e.Message.Name == "pump_timeout")
            {
                context.LastError = "The pump was unable to pressurize the tank to required level sufficient for script run";
                context.LastErrorTitle = "Pump timeout error";
                // Setting this flag releases Boot from its wait for tank pressure.
                hasPumpTimeout = true;
                Logger.Log.AppendError(string.Format("{0}: {1}",context.LastErrorTitle,context.LastError));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            if (e.Message.Name == "pump_timeout_wn")
            {
                context.LastError = "The pump was unable to pressurize the tank to maximum required level";
                context.LastErrorTitle = "Pump timeout warnning";
                this.hasPumpTimeoutWarning = true;
                Logger.Log.AppendError(string.Format("{0}: {1}", context.LastErrorTitle, context.LastError));
                return;
            }


            if (e.Message.Name == "timeout_preach")
            {
                context.LastError = "The pump was able to pressurize the tank to maximum required level after timeout";
                context.LastErrorTitle = "Pump timeout warnning";
                hasPumpTimeoutWarning = true;
                Logger.Log.AppendError(string.Format("{0}: {1}", context.LastErrorTitle, context.LastError));
                return;
            }

            if (e.Message.Name == "heater_tolerance_out")
            {
                context.LastError = "The heater is not able to maintain the temperature control tolerance";
                context.LastErrorTitle = "Heater Temperture Tolerance Is Out";
                Logger.Log.AppendError("Heater Temperture Tolerance Is Out");
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            if (e.Message.Name == "heater_cut_off")
            {
                context.LastError = "Heater was cut off by safety switch.";
                context.LastErrorTitle = "Heater over heated";
                // Recorded so other code can see that the safety switch has tripped; the flag is
                // cleared at the next Boot.
                heaterCutOff = true;
                Logger.Log.AppendError("Heater over heated");
                AppendEvent(IFCEvents.MajorError);
                return;
            }

        }

        #region Utility Functions

        /// <summary>
        /// Drives the output, then checks the matching end sensor every 500 ms, starting 500 ms
        /// after the command. The move fails with a BoardException once more than MoveTime seconds
        /// have passed; a MoveTime of 3 gives about six checks. If Environment.TickCount wraps, the
        /// difference goes negative, the loop ends, and the move is reported as failed.
        /// </summary>
        public void MovePiston(IFCInterface.PistonActuator piston, bool extended)
        {
            board.SetDigitalOuput(piston.Port, piston.Channel, extended);

            int startTicks = Environment.TickCount;
            int currentTicks;
            do
            {
                Thread.Sleep(500);

                if ((extended && ReadPosition(piston.ExtendedSensor)) ||
                    (extended == false && ReadPosition(piston.RetractedSensor)))
                    return;
                currentTicks = Environment.TickCount - startTicks;

            } while (currentTicks >= 0 && currentTicks <= piston.MoveTime * 1000);

            throw new IFCInterface.BoardException(String.Format("Unable to {1} piston {0}", piston.Name,
                    extended ? "extend" : "retract"), null);
        }

        /// <summary>
        /// Works like MovePiston but checks every 200 ms. "down" sets the output true and waits for
        /// DownSensor; otherwise it waits for UpSensor. The time limit is MoveTime seconds.
        /// </summary>
        public void MovePin(IFCInterface.PinActuator piston, bool down)
        {
            board.SetDigitalOuput(piston.Port, piston.Channel, down);

            int startTicks = Environment.TickCount;
            int currentTicks;
            do
            {
                Thread.Sleep(200);

                if ((down && ReadPosition(piston.DownSensor)) ||
                    (down == false && ReadPosition(piston.UpSensor)))
                    return;
                currentTicks = Environment.TickCount - startTicks;

            } while (currentTicks >= 0 && currentTicks <= piston.MoveTime * 1000);

            throw new IFCInterface.BoardException(String.Format("Unable to move pin {0} {1}",
                 piston.Name, down ? "down" : "up"), null);

        }

        /// <summary>
        /// Sets the output only; unlike SetValve, it does not update the valve's State.
        /// </summary>
        public void WriteValve(IFCInterface.Valve v, bool state)
        {
            board.SetDigitalOuput(v.Port, v.Channel, state);
        }

        public void WriteIsolator(IFCInterface.Isolator iso, bool state)
        {
            board.SetDigitalOuput(iso.Port, iso.Channel, state);
        }

        /// <summary>
        /// Converts the board's averaged analog voltage on the sensor channel to pressure using
        /// that sensor's calibration.
        /// </summary>
        public decimal ReadSensor(IFCInterface.PressureSensor ps)
        {
            return ps.VoltageToPressure(board.ReadAverageAnalogInput(ps.Channel));
        }

        /// <summary>
        /// Converts the averaged analog voltage with the sensor's NTC thermistor conversion.
        /// </summary>
        public override decimal ReadTemperatureSensor(IFCInterface.TemperatureSensor ts)
        {
            return ts.VoltageToTemperatureViaThermistorNTC(board.ReadAverageAnalogInput(ts.Channel));
        }

        /// <summary>
        /// When Invert is set, the raw digital input is negated, so callers always receive "true
        /// means present or reached".
        /// </summary>
        public bool ReadPosition(IFCInterface.PositionSensor ps)
        {
            bool value = board.ReadDigitalInput(ps.Port, ps.Channel);
            if (ps.Invert == false)
                return value;
            return !value;
        }

        /// <summary>
        /// Pressures below 1.0 are raised to 1.0 before conversion; for example, 0.0 or 0.5 both
        /// write the voltage for 1.0.
        /// </summary>
        public void WriteRegulator(IFCInterface.PressureRegulator ps, decimal pressure)
        {
            board.SetAnalogOuput(ps.Channel, ps.PressureToVoltage(Math.Max(1.0m,pressure)));
        }

        /// <summary>
        /// Returns the raw input with no inversion, unlike ReadPosition.
        /// </summary>
        public bool ReadSwitch(IFCInterface.ThermalSwitch ts)
        {
            return board.ReadDigitalInput(ts.Port, ts.Channel);
        }
        #endregion

        #region Temperature
        /// <summary>
        /// Temperatures above zero are capped at UpperLimit, and those below LowerLimit switch the
        /// heater off. With limits 25 and 95, for example, 120 becomes 95 and 20 becomes 0, as does
        /// any value of zero or less. The resulting value is stored on the heater controller and
        /// sent to the board.
        /// </summary>
        public override void SetHeaterTemperature(decimal temperature)
        {
            IFCInterface.HeaterController ts = context.HardwareConfiguration.Heater;

            decimal minTemperature = context.HardwareConfiguration.Heater.LowerLimit;
            decimal maxTemperature = context.HardwareConfiguration.Heater.UpperLimit;
            if (temperature > 0.0m)
            {
                this.isHeaterEnabled = true;
                if (temperature > maxTemperature)
                    temperature = maxTemperature;
                if (temperature < minTemperature)
                {
                    temperature = 0.0m;
                    this.isHeaterEnabled = false;
                }
            }
            else
            {
                this.isHeaterEnabled = false;
                temperature = 0.0m;
            }

            ts.Temperature = temperature;   //when clicking the off button the temperature was not set to 0 so there was still a working heater 
            board.SetHeaterTemperature(ts.Port, ts.Channel, temperature);
        }
        #endregion

        #region RFID
        private void ReadRFIDCRCBlock()
        {
        }

        private void WriteRFIDCRCBlock()
        {
        }

        /// <summary>
        /// Updates one bit field inside the CRC data word. The bits from StartBit through
        /// StartBit+Length-1 are cleared, then content is shifted into place. With StartBit 4 and
        /// Length 3, for example, the mask is 0xFF8F. Content is added unmasked, so callers must
        /// pass a value that fits in Length bits.
        /// </summary>
        public override void WriteRFID(string name, ushort content)
        {
            IFCInterface.RFIDRecordSegment segment = FindRFIDSegment(name);
            if (segment == null)
                throw new Exception("Name of RFID segment is invalid");

            try
            {
                // read CRD block 
                ReadRFIDCRCBlock();

                // update CRD data block only
                ushort data = RFIDCRCData;

                // get bit mask to clean all the bits we need to write
                ushort mask = 0xffff;
                // Subtracts each field bit from 0xFFFF to leave a mask that keeps every bit
                // outside the segment.
                for (int i = segment.StartBit; i < (segment.StartBit + segment.Length); i++)
                    mask -= (ushort)(((ushort)1) << i);
                data &= mask;

                // Because the field bits were cleared first, adding the shifted content gives the
                // same result as OR-ing it in.
                data += (ushort)(content << segment.StartBit);
                RFIDCRCData = data;

                // write CRD block (CRD data and CRD CRC)
                WriteRFIDCRCBlock();
                segment.Content = content;
            }
            catch (Exception ex)
            {
                // Failures are rethrown as a plain Exception that carries only the original
                // message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Packs a digit string into 16-bit words starting at StartWord + index × WordLength. Each
        /// word holds 16/BitsPerUnit characters; with 4 bits per unit, for example, "1234" fits in
        /// one word as 1 | 2&lt;&lt;4 | 3&lt;&lt;8 | 4&lt;&lt;12. Strings longer than NumOfUnits
        /// are rejected.
        /// </summary>
        public override void WriteRFID(string name, string content, int index)
        {
            IFCInterface.RFIDRecordBlock block = FindRFIDBlock(name);
            if (block == null)
                throw new Exception("Invalid RFID block name " + name);

            try
            {
                int startAddress = block.StartWord + (index * block.WordLength);
                int numOfChars = block.NumOfUnits;
                if (numOfChars <= 0)
                    throw new Exception("Invalid RFID block structure " + name);
                // Integer division, so a unit width that does not divide 16 leaves the top bits of
                // each word unused.
                int charsPerRegister = 16 / block.BitsPerUnit;

                int byteCount = Encoding.ASCII.GetByteCount(content);
                if (byteCount > numOfChars)
                    throw new Exception(content + " is too long for RFID block " + numOfChars.ToString());

                // Subtracting 0x30 maps '0' to 0, '1' to 1 and so on, so each character fits in
                // BitsPerUnit bits.
                byte[] data = Encoding.ASCII.GetBytes(content);

                // make it zero based
                for (int i = 0; i < data.Length; i++)
                    data[i] -= 0x30;

                // The loop stops at whichever comes first: NumOfUnits characters, the block's
                // WordLength words, or the end of the content.
                for (int position = startAddress, j = 0; j < numOfChars && position < (startAddress + block.WordLength) && j < byteCount; position++)
                {
                    // get the register value

                    ushort registerValue = 0;
                    for (int l = 0; l < charsPerRegister && j < byteCount; l++, j++)
                    {
                        // read char and insert into u short shifted by bits per char

                        ushort charValue = data[j];
                        registerValue += (ushort)(charValue << (l * block.BitsPerUnit));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public override void WriteRFID(string name, string content)
        {
            // The single-record form writes record index 0 of the block.
            WriteRFID(name, content, 0);
        }

        /// <summary>
        /// Reads the CRC data word and decodes each configured record segment into the current chip
        /// status. Segments whose names are not listed below are decoded but ignored.
        /// </summary>
        public override void ReadAllChipStatus()
        {
            try
            {
                // read CRD block 
                ReadRFIDCRCBlock();

                ushort data = RFIDCRCData;

                ushort mask = 0;
                ushort value;
                foreach (IFCInterface.RFIDRecordSegment segment in config.RFID.CRCBlock.RecordSegments)
                {
                    // create a bit mask to get the content (a bit mask with the right number of bits)

                    mask = 0;
                    // Builds a mask of Length ones starting at StartBit. With StartBit 2, Length 3
                    // and data 0x001C, for example, the mask is 0x001C and the value is 7.
                    for (int i = segment.StartBit; i < (segment.StartBit + segment.Length); i++)
                        mask += ((ushort)(((ushort)1) << i));

                    value = (ushort)((data & mask) >> segment.StartBit);
                    switch (segment.Name)
                    {
                        case "Prime":
                            this.context.CurrentChipStatus.IsPrimed = (value == 1);
                            break;
                        case "Load Mix":
                            this.context.CurrentChipStatus.IsLoaded = (value == 1);
                            break;
                        case "CurrentWashCycle":
                            this.context.CurrentChipStatus.CurrentWash = value;
                            break;
                        case "MaxWashCyclesAllowed":
                            this.context.CurrentChipStatus.MaxWashAllowed = value;
                            break;
                        case "WashStep":
                            // The stage name is reset first and then looked up by order in the
                            // "Default" chip life definition, so a step of 0 or an unmatched order
                            // leaves it null.
                            context.CurrentChipStatus.CurrentStage.Order = value;
                            context.CurrentChipStatus.CurrentStage.Name = null; //Default Wash
                            if (value > 0)
                            {
                                IFCInterface.ChipLifeDefinition chipWashDefinition = context.SoftwareConfiguration.GetChipLifeDefinition("Default");
                                foreach (IFCInterface.ChipWashStageDefinition stageDefinition in chipWashDefinition.Stages)
                                    if (stageDefinition.Order == value)
                                    {
                                        context.CurrentChipStatus.CurrentStage.Name = stageDefinition.Name;
                                        break;
                                    }
                            }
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
        /// Extracts a single bit field from the CRC data word and caches it in the segment's
        /// Content before returning it; an unknown name throws before any read.
        /// </summary>
        public override ushort? ReadRFIDSegment(string name)
        {
            IFCInterface.RFIDRecordSegment segment = FindRFIDSegment(name);
            if (segment == null)
                throw new Exception("Invalid RFID segment name " + name);

            try
            {
                ReadRFIDCRCBlock();

                ushort data = RFIDCRCData;
                ushort mask = 0;
                for (int i = segment.StartBit; i < (segment.StartBit + segment.Length); i++)
                    mask += ((ushort)(((ushort)1) << i));

                segment.Content = (ushort)((data & mask) >> segment.StartBit);
                return segment.Content;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reverses the packing used by WriteRFID: for each word of record index, it masks out
        /// BitsPerUnit bits per character, then adds 0x30 to turn each value back into a digit
        /// character. The result always has exactly NumOfUnits characters.
        /// </summary>
        public override string ReadRFIDBlock(string name, int index)
        {
            IFCInterface.RFIDRecordBlock block = FindRFIDBlock(name);
            if (block == null)
                throw new Exception("Invalid RFID block name " + name);

            try
            {
                int charsInBlock = block.NumOfUnits;
                int charsPerRegister = 16 / block.BitsPerUnit;
                int baseRegAdr = block.StartWord + index * block.WordLength;
                byte[] charData = new byte[charsInBlock];

                //Each register represents for several char

                for (int regAdr = baseRegAdr, j = 0; j < charsInBlock && regAdr < baseRegAdr + block.WordLength; regAdr++)
                {
                    ushort recordRegisterValue = 0;

                    for (int k = 0; k < charsPerRegister && j < charsInBlock; k++, j++)
                    {
                        ushort mask = 0;
                        int startMaskBit = k * block.BitsPerUnit;
                        int endMaskBit = startMaskBit + block.BitsPerUnit;

                        for (int l = startMaskBit; l < endMaskBit; l++)
                            mask += ((ushort)(((ushort)1) << l));

                        charData[j] = (byte)((recordRegisterValue & mask) >> startMaskBit);
                    }
                }
                for (int i = 0; i < charData.Length; i++)
                    charData[i] += 0x30;

                return Encoding.ASCII.GetString(charData, 0, charsInBlock);
            }
            catch (Exception ex)
            { throw new Exception(ex.Message); }
        }

        /// <summary>
        /// The single-record form reads record index 0 of the block.
        /// </summary>
        public override string ReadRFIDBlock(string name)
        {
            return ReadRFIDBlock(name, 0);
        }
        #endregion

        #region IOperation Members

        /// <summary>
        /// Only acts when ports were left pressurized. It then drives every valve and isolator off,
        /// records them as off, and clears the flag, so a later pause or eject starts from a closed
        /// state.
        /// </summary>
        private void ResetKeepPortPressurized()
        {
            if (keepPortPressurized == true)
            {
                foreach (IFCInterface.Valve v in config.AllValves)
                {
                    board.SetDigitalOuput(v.Port, v.Channel, false);
                    v.State = false;
                }
                foreach (IFCInterface.Isolator i in config.AllIsolators)
                {
                    board.SetDigitalOuput(i.Port, i.Channel, false);
                    i.State = false;
                }
                keepPortPressurized = false;
            }
        }

        /// <summary>
        /// The barcode state is cleared first, so the next Close or Load reads the new plate. The Z
        /// piston is lowered before the tray extends, and pressurized ports are released in
        /// between.
        /// </summary>
        public override void Eject()
        {
            context.CurrentBarcode = null;
            context.ManualBarcode = null;
            context.SkipBarcodeScan = false;

            Busy();
            AppendEvent(IFCEvents.UpdateStatus);

            try
            {
                MovePiston(zPiston, false);
                forceIsPlateIn = false;
                ResetKeepPortPressurized();
                MovePiston(trayPiston, true);

                AppendEvent(IFCEvents.EjectDone);
                Log.Append("Eject done");
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to eject";
                AppendEvent(IFCEvents.EjectError);
                Log.AppendError("Eject error: " + ex.ToString());
            }
            finally
            {
                Free();
                AppendEvent(IFCEvents.UpdateStatus);
            }
        }

        /// <summary>
        /// When ports are being kept pressurized, the Z piston is left where it is and the
        /// operation still reports LowerTrayDone. A failure reports EjectError under a lower-tray
        /// title.
        /// </summary>
        public override void LowerTray()
        {
            Busy();
            AppendEvent(IFCEvents.UpdateStatus);

            try
            {
                if (keepPortPressurized == false)
                {
                    MovePiston(zPiston, false);
                    forceIsPlateIn = false;
                }

                AppendEvent(IFCEvents.LowerTrayDone);
                Log.Append("Lower tray done");
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to lower tray";
                AppendEvent(IFCEvents.EjectError);
                Log.AppendError("Lower tray error: " + ex.ToString());
            }
            finally
            {
                Free();
                AppendEvent(IFCEvents.UpdateStatus);
            }
        }

        /// <summary>
        /// The barcode light is switched off and old reads are discarded before the tray retracts,
        /// then the light is switched on and the barcode captured during the move is collected. The
        /// barcode is kept only when UseBarcode is on and the read is not empty.
        /// </summary>
        public override void Close()
        {
            try
            {
                Busy();
                AppendEvent(IFCEvents.UpdateStatus);
                dio.SetOutput(config.BarcodeReaderLightLine, false);
                barcodeReader.DiscardBarcode();

                MovePiston(trayPiston, false);
                dio.SetOutput(config.BarcodeReaderLightLine, true);

                string barcode = barcodeReader.GetBarcode();
                if (context.SoftwareConfiguration.UseBarcode==true && string.IsNullOrEmpty(barcode) == false)
                    context.CurrentBarcode = barcode;
                else
                    context.CurrentBarcode = null;

                AppendEvent(IFCEvents.CloseDone);
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to close";
                AppendEvent(IFCEvents.CloseError);
                Log.AppendError("Close error: " + ex.ToString());
            }
            finally
            {
                Free();
                AppendEvent(IFCEvents.UpdateStatus);
            }
        }

        /// <summary>
        /// The first block checks for a chip and an interface plate without calling Busy, so its
        /// early returns skip Free. The second block runs under Busy, and its finally block frees
        /// the controller on every path.
        /// </summary>
        public override void Load()
        {
            // check if plate in
            context.LastError = null;
            
            bool isWrongOrientation = false;
            try
            {
                if (ReadPosition(this.chipPresenceSensor) == false)
                {
                    context.LastError = "No plate was detected";
                    AppendEvent(IFCEvents.LoadError);
                    Log.Append("Load error - no plate");
                    return;
                }
                if (ReadPosition(this.interfacePlatePresenceSensor) == false)
                {
                    context.LastError = "Interface plate was not detected";
                    AppendEvent(IFCEvents.LoadError);
                    Log.Append("Load error - no interface plate");
                
                    return;
                }
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to load";
                AppendEvent(IFCEvents.LoadError);
                Log.AppendError("Load error");
                return;
            }

            try
            {
                Busy();
                AppendEvent(IFCEvents.UpdateStatus);

                // If the tray is still out, it is retracted here with the same barcode sequence as
                // Close, and any cached barcode is dropped first.
                if (ReadPosition(this.trayPiston.RetractedSensor) == false)
                {
                    context.CurrentBarcode = null;  // was added to prevent random double plates from being loaded
                    dio.SetOutput(config.BarcodeReaderLightLine, false);
                    barcodeReader.DiscardBarcode();

                    MovePiston(trayPiston, false);
                    dio.SetOutput(config.BarcodeReaderLightLine, true);

                }
                string currentBarcode = null;

                // A barcode cached by Close is reused; otherwise the reader is asked now.
                if (context.CurrentBarcode == null)
                    currentBarcode = barcodeReader.GetBarcode();
                else
                    currentBarcode = context.CurrentBarcode;
                
                // An empty read is only an error when barcodes are in use and neither
                // SkipBarcodeScan nor a manual barcode applies.
                if (context.SkipBarcodeScan == false && context.ManualBarcode == null && context.SoftwareConfiguration.UseBarcode==true && string.IsNullOrEmpty(currentBarcode))
                {
                    context.LastError = "Unable to read barcode";
                    AppendEvent(IFCEvents.LoadBarcodeError);
                    Log.Append("Load error - unable to read barcode");
                    return;
                }

                if (context.SoftwareConfiguration.UseBarcode == true)
                    context.CurrentBarcode = currentBarcode;
                else
                    context.CurrentBarcode = null;
                
                // A manual barcode overrides whatever was scanned, even when UseBarcode is off.
                if (context.ManualBarcode != null)
                    context.CurrentBarcode = context.ManualBarcode;


                if (context.CurrentBarcode != null)
                    context.CurrentBarcode = context.CurrentBarcode.Trim();

                // The chip type check is skipped when SkipBarcodeScan is set or barcodes are not
                // in use.
                if (context.SkipBarcodeScan == false && config.SupportsChip(context.CurrentBarcode) == false && context.SoftwareConfiguration.UseBarcode==true)
                {
                    context.LastError = "This chip type is not supported";
                    AppendEvent(IFCEvents.LoadError);
                    Log.Append("Load error - unsupported chip");
                    return;
                }

                // Set before the Z piston rises, so Monitor keeps reporting a plate in. It stays
                // set on the orientation error returns below.
                forceIsPlateIn = true;

                // An optical sensor is read once before Z is raised. Z still rises, and a wrong
                // reading then fails the load.
                if (this.chipOrientationSensor.Type != null && string.Compare(this.chipOrientationSensor.Type, "Optical", true) == 0)
                {
                    isWrongOrientation = this.ReadPosition(chipOrientationSensor);
                    MovePiston(zPiston, true);
                    if (isWrongOrientation)
                    {
                        context.LastError = "The chip is in the wrong orientation";
                        AppendEvent(IFCEvents.LoadError);
                        Log.Append("Load error - wrong orientation");
                        return;
                    }

                }
                else
                {
                    // Other sensors are read after Z rises. Up to five readings are taken 500 ms
                    // apart (about 2 seconds), and the load fails if the fifth still shows the
                    // wrong orientation; the loop bound of 10 is not reached.
                    MovePiston(zPiston, true);
                    for (int i = 0; i < 10; i++)
                    {
                        isWrongOrientation = this.ReadPosition(chipOrientationSensor);
                        if (isWrongOrientation == false)
                            break;

                        if (i > 3)
                        {
                            context.LastError = "The chip is in the wrong orientation";
                            AppendEvent(IFCEvents.LoadError);
                            Log.Append("Load error - wrong orientation");
                            return;
                        }
                        Thread.Sleep(500);
                    }
                }

                // Chip status is read from RFID only when RFID is configured and the plate has
                // been seated.
                if (context.HardwareConfiguration.RFID != null)
                    UpdateChipStatusFromRFID();

                AppendEvent(IFCEvents.LoadDone);
                Log.Append("Load done");
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to load";
                AppendEvent(IFCEvents.LoadError);
                Log.AppendError("Load error " + ex.ToString());
                return;
            }
            finally
            {
                Free();
                AppendEvent(IFCEvents.UpdateStatus);
            }
        }

        public override void UpdateChipStatusFromRFID()
        {
            // Only delegates to the base implementation.
            base.UpdateChipStatusFromRFID();
        }

        /// <summary>
        /// Called from Monitor. Samples are taken only while the pump is off and the executor
        /// allows leak checks; purge, disallowed checks or any change of pump state restart the
        /// window. A leak is logged once when the oldest reading minus the newest reaches
        /// LeakThreshold. With a threshold of 0.5, for example, readings falling from 30.0 to 29.4
        /// trigger it.
        /// </summary>
        void MonitorTankLeak()
        {
            decimal f = config.MainTank.LeakThreshold;
            int n = config.MainTank.LeakMonitorWindowWidth;
            // This is the only place CurrentPumpState is refreshed, which CheckPumpTimeoutWarning
            // depends on.
            CurrentPumpState = board.GetPumpState();
            if (CurrentPumpState == IFCInterface.PumpState.Purge || context.Executor.AllowForTankLeakCheck == false)
            {
                TankPressures.Clear();
                leak_detected = false;
                return;
            }

            if (CurrentPumpState != LastPumpState)
            {
                TankPressures.Clear();
                leak_detected = false;
                LastPumpState = CurrentPumpState;
            }

            // The oldest sample is dropped before adding a new one, so the window never holds more
            // than LeakMonitorWindowWidth readings (one for a width of 0, which sees no leak).
            // Samples are only added while the pump is off.
            if (TankPressures.Count > 0 && TankPressures.Count >= n)
                TankPressures.RemoveAt(0);
            if (CurrentPumpState == IFCInterface.PumpState.Off)
            {
                decimal p = ReadSensor(config.MainTank.Sensor);
                TankPressures.Add(p);
                if (TankPressures.Count > 1 && (TankPressures[0] - TankPressures[TankPressures.Count - 1]) >= f && leak_detected == false)
                {
                    leak_detected = true;
                    // The period reported is the number of samples in the window.
                    Log.AppendError(string.Format("Tank leak warnning: Tank pressure leak detected during pump idle. Start pressure:{0}psi, End pressure:{1}psi,Period: {2}secs", TankPressures[0], TankPressures[TankPressures.Count-1], TankPressures.Count));
                }                    
            }
        }

        /// <summary>
        /// Sets the plate and interface plate flags, runs the leak check, and every third call
        /// (when MonitorReadPressure is set) logs all pressure sensors and any heater temperature
        /// sensors. Board exceptions and other exceptions both become MajorError, with different
        /// messages.
        /// </summary>
        public override void Monitor()
        {
            try
            {
                // While a load is in progress, the plate is reported present without reading the
                // sensor.
                if (this.forceIsPlateIn == false)
                    context.IsPlateIn = this.ReadPosition(this.chipPresenceSensor);
                else
                    context.IsPlateIn = true;
                context.IsInterfacePlateIn = this.ReadPosition(this.interfacePlatePresenceSensor);
                // check tank leak
                MonitorTankLeak();

                if (context.MonitorReadPressure == true)
                {
                    if (this.monitorCount >= 2)
                    {
                        this.monitorCount = 0;

                        string[] names = new string[config.AllSensors.Count];
                        decimal[] values = new decimal[config.AllSensors.Count];
                        for (int i = 0; i < names.Length; i++)
                        {
                            IFCInterface.PressureSensor sensor = config.AllSensors[i];
                            values[i] = ReadSensor(sensor);
                            names[i] = sensor.Name;
                        }

                        Log.Append("PressureMonitor", names, values);

                        if (this.config.Heater != null && this.config.Heater.TemperatureSensors != null)
                        {
                            string[] temperatureNames = new string[config.Heater.TemperatureSensors.Count];
                            decimal[] temperatureValues = new decimal[config.Heater.TemperatureSensors.Count];
                            for (int i = 0; i < temperatureNames.Length; i++)
                            {
                                IFCInterface.TemperatureSensor sensor = config.Heater.TemperatureSensors[i];
                                temperatureValues[i] = ReadTemperatureSensor(sensor);
                                temperatureNames[i] = sensor.Name;
                            }
                            Log.Append("TemperatureMonitor", temperatureNames, temperatureValues);
                        }
                    }
                    else
                        this.monitorCount++;
                }
                // MonitorReadDone is sent through the Events table rather than by its enum value
                // directly.
                AppendEvent(Events[IFCEvents.MonitorReadDone]);
            }
            catch (IFCInterface.BoardException bex)
            {
                context.LastException = bex;
                context.LastErrorTitle = "There was an unrecoverable error"; ;
                context.LastError = "Board error";
                // The board error code is logged in general ("G") format.
                Log.AppendError(string.Format("Major error - {0} - {1}", context.LastError, bex.ErrorCode.ToString("G")));
                AppendEvent(IFCEvents.MajorError);
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastErrorTitle = "There was an unrecoverable error";
                context.LastError = "Unable to monitor";
                Log.AppendError(string.Format("Major error - {0} - {1}", context.LastError, ex));
                AppendEvent(IFCEvents.MajorError);
            }
        }

        /// <summary>
        /// Pulses the board reset line, sets the barcode power line high, and closes the board, DIO
        /// and barcode reader. Any exception is swallowed so shutdown continues.
        /// </summary>
        public override void Exit()
        {
            try
            {
                dio.SetOutput(config.BoardResetLine, false);
                Thread.Sleep(200);
                dio.SetOutput(config.BoardResetLine, true);

                dio.SetOutput(config.BarcodeReaderPowerLine, true);

                board.Close();
                dio.Close();
                barcodeReader.Close();
            }
            catch { }
        }
        #endregion

        #region IMethods  Members

        // All actual methods (board commands) are decoupled from the Lower class
        // They are called from the script engine
        // They are triggered by an event and their arguments passed through the event arguments
        // The result are returned through the event arguments
        // NOTE: The SFM is not protecting the Method so the controller is responsible for
        // exceptions, cleanups, effects of multiple or IOperations ...

        public override void UpdateRegulatorCalibration(int commandID, TriggerEvent sourceEvent)
        {
            // The arguments are read and cast outside the try block, so a missing key or a wrong
            // type throws to the caller instead of raising MajorError.
            string name = (string)sourceEvent.Arguments["Name"];

            decimal lowReading = (decimal)sourceEvent.Arguments["LowReading"];
            decimal highReading = (decimal)sourceEvent.Arguments["HighReading"];

            decimal lowPressure = (decimal)sourceEvent.Arguments["LowPressure"];
            decimal highPressure = (decimal)sourceEvent.Arguments["HighPressure"];

            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            try
            {
                // Converts the two target pressures to voltages with the regulator's current
                // calibration. GetSlopeAndOffset then fits a new slope and offset from the two
                // (reading, voltage) pairs, and these replace the old ones.
                IFCInterface.PressureRegulator regulator = FindRegulator(name);

                decimal lowVoltage = regulator.PressureToVoltage(lowPressure);
                decimal highVoltage = regulator.PressureToVoltage(highPressure);

                decimal offset, slope;
                IFCInterface.PressureRegulatorCalibration.GetSlopeAndOffset(lowReading, lowVoltage, highReading, highVoltage, out offset, out slope);

                regulator.Slope = slope;
                regulator.Offset = offset;

                Log.Append("RegulatorCalibrationSet", name, slope, offset);
            }
            catch (Exception ex)
            {
                context.LastError = ex.ToString();
                context.LastErrorTitle = string.Format("Unable to update regulator {0} calibration", name);
                context.LastException = ex;
                Log.AppendError(context.LastErrorTitle + "\n" + ex.ToString());
                AppendEvent(IFCEvents.MajorError);
                // On failure, the async result stays Initializing and no Done event is sent.
                return;
            }

            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.UpdateRegulatorCalibrationDone);
        }

        public override void SetValve(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            bool state = (bool)sourceEvent.Arguments["State"];
            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            string errorMessage = null;
            // An optional ErrorMessage turns a failure into a recorded, non-fatal error: the
            // operation still completes as Done.
            if (sourceEvent.Arguments.ContainsKey("ErrorMessage") == true)
                errorMessage = (string)sourceEvent.Arguments["ErrorMessage"];

            try
            {
                // The name is resolved as a valve first, then as an isolator, then as a pin. A
                // name that matches none of these fails inside MovePin and takes the error path.
                IFCInterface.Valve valve = FindValve(name);
                if (valve != null)
                {
                    board.SetDigitalOuput(valve.Port, valve.Channel, state);
                    valve.State = state;
                }
                else
                {
                    IFCInterface.Isolator i = FindIsolator(name);
                    if (i != null)
                    {
                        board.SetDigitalOuput(i.Port, i.Channel, state);
                        i.State = state;
                    }
                    else
                    {
                        IFCInterface.PinActuator p = FindPin(name);
                        int startTicks = Environment.TickCount;
                        MovePin(p, state);
                        // Pin moves taking longer than 6000 ms are logged as a warning but still
                        // succeed.
                        int endTicksValveSet = Environment.TickCount;
                        if (endTicksValveSet - startTicks > 6000)
                            Log.AppendError(string.Format("Warning: valve {0} took more than 6 seconds to be actuated",name));
                        p.State = state;
                    }
                }

                Log.Append("ValveSet", 0, name, state);
            }
            catch (Exception ex)
            {
                Log.AppendError(string.Format("Major error - unable to set valve {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
                if (string.IsNullOrEmpty(errorMessage))
                {
                    context.LastError = string.Format("Unable to set valve {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
                    context.LastErrorTitle = "Valve Error";
                    context.LastException = ex;
                    AppendEvent(IFCEvents.MajorError);
                    return;
                }
                else
                {
                    Log.AppendError(string.Format("Script error message is {0}", errorMessage));
                    context.LastError = errorMessage;
                    context.LastException = ex;
                    // With a script-supplied message, the error goes to context.Errors and no
                    // MajorError is raised; execution falls through to SetValveDone.
                    context.Errors.Add(errorMessage);
                }
            }

            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.SetValveDone);
        }

        /// <summary>
        /// Returns the cached State last written by this controller, not a hardware reading; the
        /// lookup order is valve, then isolator, then pin.
        /// </summary>
        public override void ReadValve(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            bool state = false;
            try
            {
                IFCInterface.Valve valve = FindValve(name);
                if (valve != null)
                    state = valve.State;
                else
                    { 
                        IFCInterface.Isolator iso = FindIsolator(name);
                        if (iso != null)
                            state = iso.State;
                        else
                        {
                            IFCInterface.PinActuator pin = FindPin(name);
                            state = pin.State;
                        }
                    }
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Valve error";
                context.LastError = string.Format("Unable to read valve {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to read valve {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            aoResult.ReturnValues.Add("State", state);
            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.ReadValveDone);
        }

        /// <summary>
        /// Reads the sensor from hardware, caches the pressure on the sensor, and returns it as
        /// "Value". An unknown name raises MajorError without setting LastErrorTitle.
        /// </summary>
        public override void ReadPressure(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            decimal value = 0.0m;
            try
            {
                IFCInterface.PressureSensor sensor = FindPressureSensor(name);
                if (sensor == null)
                {
                    context.LastError = string.Format("Major error - unable to find pressure sensor {0}", name);
                    Log.AppendError(context.LastError);
                    AppendEvent(IFCEvents.MajorError);
                    return;
                }
                    
                value = ReadSensor(sensor);
                sensor.Pressure = value;
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Pressure sensor error";
                context.LastError = string.Format("Unable to read pressure {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to read pressure {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            aoResult.ReturnValues.Add("Value", value);
            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.ReadPressureDone);
        }

        public override void SetPressure(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            decimal pressure = (decimal)sourceEvent.Arguments["Value"];
            // Rate is in pressure units per second, with the context default unless the script
            // supplies "Rate".
            decimal rate = context.RegulatorRampRate;   // use default. scripts can overwrite it
            if (sourceEvent.Arguments.ContainsKey("Rate") == true)
                rate = (decimal)sourceEvent.Arguments["Rate"];

            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            try
            {
                IFCInterface.PressureRegulator regulator = FindRegulator(name);

                // Ramping only happens for rates strictly between 0.1 and 100; any other rate
                // writes the target in one step.
                if (rate > 0.1m && rate < 100.0m)
                {
                    decimal current;
                    // The ramp starts from the regulator's sensor when it has one, otherwise from
                    // the last pressure written.
                    if (regulator.Sensor != null)
                        current = ReadSensor(regulator.Sensor);
                    else
                        current = regulator.Pressure;

                    decimal diff = pressure - current;
                    decimal t = Math.Abs(diff) / rate;
                    // One step is made per 100 ms. For example, going from 2 to 10 at rate 4 gives
                    // t = 2 seconds and 20 steps of 0.4.
                    int steps = (int)Math.Round(t / 0.1m);
                    if (steps <= 1)
                    {
                        WriteRegulator(regulator, pressure);
                        regulator.Pressure = pressure;
                    }
                    else
                    {
                        decimal increment = diff / steps;

                        decimal writeValue = current;
                        if (diff > 0.00m)
                        {
                            while (writeValue < pressure)
                            {
                                // Math.Min and Math.Max stop the last step exactly at the target,
                                // so rounding in the increment cannot overshoot it.
                                writeValue = Math.Min(pressure, increment + writeValue);
                                WriteRegulator(regulator, writeValue);
                                regulator.Pressure = writeValue;
                                Thread.Sleep(100);
                            }
                        }
                        else
                        {
                            while (writeValue > pressure)
                            {
                                writeValue = Math.Max(pressure, increment + writeValue);
                                WriteRegulator(regulator, writeValue);
                                regulator.Pressure = writeValue;
                                Thread.Sleep(100);
                            }
                        }
                    }
                }
                else
                {
                    WriteRegulator(regulator, pressure);
                    regulator.Pressure = pressure;
                }

                Log.Append("PressureSet", "Set_" + regulator.Name, pressure, rate);
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Regulator error";
                context.LastError = string.Format("Unable to set pressure {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to set pressure {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.SetPressureDone);
        }

        public override void SetTemperature(int commandID, TriggerEvent sourceEvent)
        {
            // Validation happens before the try block, so values above UpperLimit throw to the
            // caller. Values below LowerLimit are accepted and turned into "heater off" by
            // SetHeaterTemperature.
            decimal value = (decimal)sourceEvent.Arguments["Value"];
            if (value != 0 && value > context.HardwareConfiguration.Heater.UpperLimit)
                throw new Exception(string.Format("Temperature should be between {0}ºC and {1}ºC", context.HardwareConfiguration.Heater.LowerLimit, context.HardwareConfiguration.Heater.UpperLimit));

            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            try
            {
                SetHeaterTemperature(value);

                IFCInterface.HeaterController ts = context.HardwareConfiguration.Heater;
                // Stores the requested value on the controller, replacing the clamped value that
                // SetHeaterTemperature stored; SaveIFCState later records this field.
                ts.Temperature = value;
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Heater error";
                context.LastError = string.Format("Unable to set heater temperature - exception {0}:{1}", ex.Message, ex.ToString());
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to set heater temperature - exception {0}:{1}", ex.Message, ex.ToString()));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.SetTemperatureDone);
        }

        public override void ReadTemperature(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            decimal value = 0.0m;
            try
            {
                // An unknown sensor name fails inside ReadTemperatureSensor and raises MajorError,
                // without setting LastError.
                IFCInterface.TemperatureSensor sensor = FindTemperatureSensor(name);
                value = this.ReadTemperatureSensor(sensor);
                sensor.Temperature = value;
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to read temperature {0}", name));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            aoResult.ReturnValues.Add("Value", value);
            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.ReadTemperatureDone);
        }

        public override void SetChipRFID(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            // The boxed argument must be a byte, or the unboxing cast throws before the try block;
            // the value is then widened to ushort for the segment write.
            byte value = (byte)sourceEvent.Arguments["Value"];

            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            try { WriteRFID(name, value); }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Write RFID Error";
                context.LastError = string.Format("Unable to write RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to write RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.SetChipRFIDDone);
        }

        public override void ReadChipRFID(int commandID, TriggerEvent sourceEvent)
        {
            string name = (string)sourceEvent.Arguments["Name"];
            AsyncOperationResult aoResult = (AsyncOperationResult)sourceEvent.Arguments["AsyncOperation"];
            aoResult.State = AsyncOperationState.Initializing;

            ushort? value;
            try
            {
                // Returns the decoded segment as an int under "Value".
                value = ReadRFIDSegment(name);
                if (value == null)
                    throw new Exception("Empty value for RFID segment " + name);
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Read RFID Error";
                context.LastError = string.Format("Unable to read RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString());
                context.LastException = ex;
                Log.AppendError(string.Format("Major error - unable to read RFID {0} - exception {1}:{2}", name, ex.Message, ex.ToString()));
                AppendEvent(IFCEvents.MajorError);
                return;
            }

            int finalValue = value.Value;
            aoResult.ReturnValues.Add("Value", finalValue);
            aoResult.State = AsyncOperationState.Done;
            AppendEvent(IFCEvents.ReadChipRFIDDone);
        }

        /// <summary>
        /// Resumes after a pause. The pause length is added to the pause counters and the end times
        /// are shifted, then saved outputs are restored in this order: isolators, valves, pins
        /// (moved and awaited), a 500 ms pause, regulators, and the heater.
        /// </summary>
        public override void LoadIFCState()
        {
            try
            {
                // reset time counters (in config so we don't pause while we go back into the future or waiting for the timeout
                if (context.LastPauseTime != DateTime.MinValue)
                {
                    int elapsedSeconds = (int)(OpenNETCF.WindowsCE.DateTimeHelper.LocalTime - context.LastPauseTime).TotalSeconds;
                    context.CumulatedPauseTime += elapsedSeconds;
                    context.CumulatedStepPauseTime += elapsedSeconds;
                    context.ScriptEndTime = context.ScriptEndTime.AddSeconds(elapsedSeconds);
                    context.StepEndTime = context.StepEndTime.AddSeconds(elapsedSeconds);
                }

                if (context.IFCState != null)
                {
                    context.CurrentSleepOperation = context.IFCState.SleepOperation;

                    foreach (KeyValuePair<string, bool> p in this.context.IFCState.IsolatorStates)
                    {
                        IFCInterface.Isolator iso = FindIsolator(p.Key);
                        board.SetDigitalOuput(iso.Port, iso.Channel, p.Value);
                        iso.State = p.Value;
                    }

                    foreach (KeyValuePair<string, bool> p in this.context.IFCState.ValveStates)
                    {
                        IFCInterface.Valve valve = FindValve(p.Key);
                        board.SetDigitalOuput(valve.Port, valve.Channel, p.Value);
                        valve.State = p.Value;
                    }

                    foreach (KeyValuePair<string, bool> p in this.context.IFCState.PinStates)
                    {
                        IFCInterface.PinActuator pin = FindPin(p.Key);
                        MovePin(pin, p.Value);
                        pin.State = p.Value;
                    }
                    Thread.Sleep(500);

                    foreach (KeyValuePair<string, decimal> p in this.context.IFCState.RegulatorPressures)
                    {
                        // The compression regulator is skipped here, as it is in SaveIFCState.
                        if (string.Compare(p.Key, "Compression",true) != 0)
                        {
                            IFCInterface.PressureRegulator regulator = FindRegulator(p.Key);

                            // Each regulator ramps up from 0 at a fixed 10 units per second in 100
                            // ms steps, so the step count is the target rounded. A target of 5,
                            // for example, gives 5 steps of 1; targets that round to 1 or less are
                            // written directly.
                            decimal diff = p.Value; 
                            decimal t = Math.Abs(diff) / 10;
                            int steps = (int)Math.Round(t / 0.1m);
                            if (steps <= 1)
                                WriteRegulator(regulator, p.Value);
                            else
                            {
                                decimal increment =p.Value/steps;

                                decimal writeValue = 0.0m;
                                    while (writeValue < p.Value)
                                    {
                                        writeValue = Math.Min(p.Value, increment + writeValue);
                                        WriteRegulator(regulator, writeValue);
                                        Thread.Sleep(100);
                                    }
                            }
                            regulator.Pressure = p.Value;
                        }
                    }
                    if (this.context.HardwareConfiguration.Heater != null)
                    {
                        IFCInterface.HeaterController controller = context.HardwareConfiguration.Heater;

                        // The heater setpoint is looked up by controller name, so it must have
                        // been saved by SaveIFCState.
                        SetHeaterTemperature(this.context.IFCState.Temperatures[controller.Name]);
                    }
                }
                else
                {
                    // Without saved state, no sleep operation is resumed.
                    context.CurrentSleepOperation = null;
                }

                Thread.Sleep(1000);

                AppendEvent(IFCEvents.IFCStateLoaded);
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to resume";
                Log.AppendError(string.Format("Major error - unable to load ifc state - {0}", context.LastError));
                AppendEvent(IFCEvents.MajorError);
            }
        }

        /// <summary>
        /// Prepares for a pause. It records the pause time, saves the heater setpoint and switches
        /// the heater off, and snapshots every valve, pin and isolator State before anything
        /// changes. It then ramps regulators down to 0, raises pins, and closes valves and
        /// isolators.
        /// </summary>
        public override void SaveIFCState()
        {
            try
            {
                // analyze the IFC
                context.LastPauseTime = OpenNETCF.WindowsCE.DateTimeHelper.LocalTime;
                context.IFCState = new IFCState();
                context.IFCState.SleepOperation = context.CurrentSleepOperation;

                // save configuration
                if (this.context.HardwareConfiguration.Heater != null)
                {
                    IFCInterface.HeaterController controller = context.HardwareConfiguration.Heater;

                    context.IFCState.Temperatures.Add(controller.Name, controller.Temperature);
                    SetHeaterTemperature(0.0m);
                }

                foreach (IFCInterface.Valve v in config.AllValves)
                    context.IFCState.ValveStates.Add(v.Name, v.State);

                foreach (IFCInterface.PinActuator p in config.AllPins)
                    context.IFCState.PinStates.Add(p.Name, p.State);

                foreach (IFCInterface.Isolator i in config.AllIsolators)
                    context.IFCState.IsolatorStates.Add(i.Name, i.State);

                // Every regulator except the compression one ramps down at 10 units per second.
                // From 3, for example, that is 3 steps of -1, 100 ms apart; from 1.4 or less it is
                // written directly.
                foreach (IFCInterface.PressureRegulator regulator in config.AllRegulators)
                {
                    if (string.Compare(regulator.Name, "Compression", true) != 0)
                    {
                        decimal current;
                        if (regulator.Sensor != null)
                            current = ReadSensor(regulator.Sensor);
                        else
                            current = regulator.Pressure;

                        decimal diff = 0.00m - current;
                        decimal t = Math.Abs(diff) / 10.0m;
                        int steps = (int)Math.Round(t / 0.1m);
                        if (steps <= 1)
                        {
                            WriteRegulator(regulator, 0.0m);
                            regulator.Pressure = 0.0m;
                        }
                        else
                        {
                            decimal increment = diff / steps;

                            decimal writeValue = current;
                            while (writeValue > 0.00m)
                            {
                                writeValue = Math.Max(0.00m, increment + writeValue);
                                WriteRegulator(regulator, writeValue);
                                regulator.Pressure = writeValue;
                                Thread.Sleep(100);
                            }
                        }
                        regulator.Pressure = 0.0m;
                    }
                }

                Thread.Sleep(300);
                // Pins are moved up (down = false) only after the regulators have been relieved,
                // with 300 ms between the two.
                foreach (IFCInterface.PinActuator p in config.AllPins)
                {
                    MovePin(p, false);
                    p.State = false;
                }

                Thread.Sleep(1000);

                // When ports are being kept pressurized, valves and isolators whose names start
                // with "Port" stay as they are; all others are closed.
                foreach (IFCInterface.Valve v in config.AllValves)
                    if (keepPortPressurized == false || v.Name.StartsWith("Port") == false)
                    {
                        board.SetDigitalOuput(v.Port, v.Channel, false);
                        v.State = false;
                    }
                foreach (IFCInterface.Isolator i in config.AllIsolators)
                    if (keepPortPressurized == false || i.Name.StartsWith("Port") == false)
                    {
                        board.SetDigitalOuput(i.Port, i.Channel, false);
                        i.State = false;
                    }

                Thread.Sleep(1000);
                if (this.context.HardwareConfiguration.Heater != null && this.context.HardwareConfiguration.Heater.TemperatureSensors != null)
                {
                    // The average of the heater's temperature sensors is stored in the context
                    // under a fixed key.
                    decimal avgTemp = 0.0m;
                    foreach (IFCInterface.TemperatureSensor sensor in this.context.HardwareConfiguration.Heater.TemperatureSensors)
                        avgTemp = avgTemp + ReadTemperatureSensor(sensor);
                    context["SaveIFCStateAnilPlateTemperature"] = avgTemp / this.context.HardwareConfiguration.Heater.TemperatureSensors.Count;
                }

                // When RFID is configured, the chip's run is logged from RFID after the outputs
                // are safe.
                if (context.HardwareConfiguration.RFID != null)
                    LogChipRunRFID();

                AppendEvent(IFCEvents.IFCStateSaved);
            }
            catch (Exception ex)
            {
                context.LastException = ex;
                context.LastError = ex.ToString();
                context.LastErrorTitle = "Unable to pause";
                Log.AppendError(string.Format("Major error - unable to save ifc state - {0}", context.LastError));
                AppendEvent(IFCEvents.MajorError);
            }
        }

        #endregion

        /// <summary>
        /// Applying settings does nothing in this controller.
        /// </summary>
        public override void ApplySettings()
        {
        }
    }
}
