// Stand-in for the instrument's controller board (IFCInterface.IFCBoard, reached over a serial port)
// and its message types: a simulated board with only the members IFCController calls. Its inputs
// follow its outputs as the instrument's mechanics would, found through the HardwareConfiguration it
// is given: pistons and pins reach the position they are driven to, the tank fills once the "tank"
// task runs, a regulator's sensor (and an open isolator's) reads the regulator's last output, the
// heater's thermistors read its set point, the interface plate is in place, and no chip lies on the
// tray until it has been out (the operator puts a new chip on each time it goes out).
using System;
using System.Collections.Generic;
using System.Threading;

namespace IFCInterface
{
    public abstract class MessageParameter
    {
        private object value;
        protected MessageParameter(object value) { this.value = value; }
        public object Value { get { return value; } }
    }

    public class DecimalParameter : MessageParameter { public DecimalParameter(decimal value) : base(value) { } }
    public class IntParameter : MessageParameter { public IntParameter(int value) : base(value) { } }
    public class CharParameter : MessageParameter { public CharParameter(char value) : base(value) { } }

    /// <summary>A message the board sends on its own, e.g. "pump_timeout".</summary>
    public class Message
    {
        private string name;
        public Message(string name) { this.name = name; }
        public string Name { get { return name; } }
    }

    public class MessageEventArgs : EventArgs
    {
        private Message message;
        public MessageEventArgs(Message message) { this.message = message; }
        public Message Message { get { return message; } }
    }

    public class IFCBoard
    {
        const ushort CalibrationFlag = 0x9148;      // EEPROM holds calibration entries named as in the configuration
        const string SerialNumber = "IFCBOARD-01-1001";
        const int TankFillMilliseconds = 2000;      // the pump fills the empty tank to its high threshold in this time
        const decimal AmbientTemperature = 25.0m;

        private HardwareConfiguration config;
        private bool isOpen;
        private byte[] eeprom = HardwareCalibrationConfiguration.CreateDefaultConfiguration().SaveEEPROM();
        private Dictionary<string, bool> digitalOutputs = new Dictionary<string, bool>();
        private Dictionary<int, decimal> analogOutputs = new Dictionary<int, decimal>();
        private decimal heaterTemperature;
        // The label of the chip on the tray (null for none): the board's presence sensor sees the chip,
        // the barcode reader reads its label.
        internal static string ChipOnTray;
        static int chipsPut;
        private List<MessageParameter> tank;        // parameters of the running "tank" task
        private int tankStartTicks;
        private bool pumpTimeoutSent;

        public event EventHandler<MessageEventArgs> MessageReceived;
        public event EventHandler InvalidMessageReceived;

        public IFCBoard(HardwareConfiguration config)
        {
            this.config = config;
        }

        public void Open() { isOpen = true; }
        public void Close() { isOpen = false; }
        public void SetEchoMode(bool echo) { Check('A', 0); }
        public void VerifyEcho() { Check('A', 0); }
        public ushort ReadMagicNumber() { Check('A', 0); return CalibrationFlag; }
        public string ReadBoardSerialNumber() { Check('A', 0); return SerialNumber; }
        public decimal GetFirmwareVersionNumber() { Check('A', 0); return 1.0m; }

        /// <summary>Copies the calibration the board keeps in its EEPROM; returns the bytes copied.</summary>
        public int LoadStreamFromEEPROM(byte[] buffer)
        {
            Check('A', 0);
            int count = Math.Min(buffer.Length, eeprom.Length);
            Array.Copy(eeprom, buffer, count);
            return count;
        }

        public void SetDigitalOuput(char port, int channel, bool value)
        {
            Check(port, channel);
            lock (this)
            {
                // Each time the tray goes out, the operator puts a new chip on it (taking off the one there).
                foreach (PistonActuator p in config.PistonActuators)
                    if (value && !Output(port, channel) && p.Port == port && p.Channel == channel && string.Compare(p.Name, "Shuttle", true) == 0)
                        ChipOnTray = (config.SupportedChips.Count > 0 ? config.SupportedChips[0] : "") + (++chipsPut).ToString("D7");
                digitalOutputs[port.ToString() + channel] = value;
            }
        }

        public void SetAnalogOuput(int channel, decimal voltage)
        {
            Check('A', channel);
            lock (this)
                analogOutputs[channel] = voltage;
        }

        public void SetHeaterTemperature(char port, int channel, decimal temperature)
        {
            Check(port, channel);
            heaterTemperature = temperature;
        }

        /// <summary>Starts a background task: "tank" runs the pump, "reg" powers a regulator.</summary>
        public void EnableTask(string name, List<MessageParameter> parameters)
        {
            Check('A', 0);
            if (name != "tank" && name != "reg")
                throw new BoardException("Unknown background task " + name, (int)BoardErrorCodes.ERROR_UNKNOWN_BACKGROUND_TASK);
            if (name == "tank")
                lock (this)
                {
                    tank = parameters;
                    tankStartTicks = Environment.TickCount;
                    pumpTimeoutSent = false;
                }
        }

        public PumpState GetPumpState()
        {
            Check('A', 0);
            lock (this)
                return tank != null && TankVoltage() < Convert.ToDecimal(tank[1].Value) ? PumpState.On : PumpState.Off;
        }

        public bool ReadDigitalInput(char port, int channel)
        {
            Check(port, channel);
            lock (this)
            {
                foreach (PistonActuator p in config.PistonActuators)
                {
                    if (Is(p.ExtendedSensor, port, channel)) return Raw(p.ExtendedSensor, Output(p.Port, p.Channel));
                    if (Is(p.RetractedSensor, port, channel)) return Raw(p.RetractedSensor, !Output(p.Port, p.Channel));
                }
                foreach (PinActuator p in config.AllPins)
                {
                    if (Is(p.DownSensor, port, channel)) return Raw(p.DownSensor, Output(p.Port, p.Channel));
                    if (Is(p.UpSensor, port, channel)) return Raw(p.UpSensor, !Output(p.Port, p.Channel));
                }
                foreach (PositionSensor s in config.PositionSensors)
                {
                    if (Is(s, port, channel))
                    {
                        if (string.Compare(s.Name, "ChipPresence", true) == 0) return Raw(s, ChipOnTray != null);
                        // The interface plate is in place; other sensors (chip orientation) see nothing wrong.
                        return Raw(s, string.Compare(s.Name, "InterfacePlatePresence", true) == 0);
                    }
                }
                return false;
            }
        }

        public decimal ReadAverageAnalogInput(int channel)
        {
            Check('A', channel);
            lock (this)
            {
                if (tank != null && channel == Convert.ToInt32(tank[5].Value))
                    return TankVoltage();
                if (config.Heater != null && config.Heater.TemperatureSensors != null)
                    foreach (TemperatureSensor ts in config.Heater.TemperatureSensors)
                        if (ts.Channel == channel)
                            return ThermistorVoltage(heaterTemperature > 0 ? heaterTemperature : AmbientTemperature);
                foreach (PressureRegulator r in config.MainTank.Regulators)
                {
                    decimal v;
                    // A regulator gives the pressure its last analog output asks for.
                    decimal pressure = analogOutputs.TryGetValue(r.Channel, out v) && r.Slope != 0 ? (v - r.Offset) / r.Slope : 0;
                    if (r.Sensor != null && r.Sensor.Channel == channel)
                        return r.Sensor.PressureToVoltage(pressure);
                    decimal? isolated = IsolatorVoltage(r.Isolators, pressure, channel);
                    if (isolated != null)
                        return isolated.Value;
                }
                return 0;
            }
        }

        /// <summary>An open isolator passes its pressure on to its sensor and its own isolators; a closed one vents.</summary>
        decimal? IsolatorVoltage(List<Isolator> isolators, decimal pressure, int channel)
        {
            foreach (Isolator i in isolators)
            {
                decimal p = Output(i.Port, i.Channel) ? pressure : 0;
                if (i.Sensor != null && i.Sensor.Channel == channel)
                    return i.Sensor.PressureToVoltage(p);
                decimal? v = IsolatorVoltage(i.Isolators, p, channel);
                if (v != null)
                    return v;
            }
            return null;
        }

        /// <summary>
        /// The tank sensor's voltage: the pump fills the tank from empty up to the high threshold the
        /// "tank" task was given, and sends "pump_timeout" if the low threshold is not reached within
        /// the pump timeout (seconds).
        /// </summary>
        decimal TankVoltage()
        {
            decimal low = Convert.ToDecimal(tank[0].Value), high = Convert.ToDecimal(tank[1].Value);
            int elapsed = Environment.TickCount - tankStartTicks;
            decimal voltage = Math.Min(high, high * elapsed / TankFillMilliseconds);
            if (voltage < low && elapsed >= Convert.ToInt32(tank[3].Value) * 1000 && !pumpTimeoutSent)
            {
                pumpTimeoutSent = true;
                Send("pump_timeout");
            }
            return voltage;
        }

        /// <summary>Messages arrive on the board's own line, so handlers run on another thread.</summary>
        void Send(string name)
        {
            EventHandler<MessageEventArgs> handler = MessageReceived;
            if (handler != null)
                ThreadPool.QueueUserWorkItem(delegate { handler(this, new MessageEventArgs(new Message(name))); });
        }

        /// <summary>Inverse of TemperatureSensor.VoltageToTemperatureViaThermistorNTC.</summary>
        static decimal ThermistorVoltage(decimal temperature)
        {
            double r = 1e4 / Math.Exp(3924.76944580 * (1 / 298.15 - 1 / ((double)temperature + 273.15)));
            return (decimal)(1e4 / (r + 2e3));
        }

        bool Output(char port, int channel)
        {
            bool value;
            return digitalOutputs.TryGetValue(port.ToString() + channel, out value) && value;
        }

        static bool Is(PositionSensor s, char port, int channel)
        {
            return s != null && s.Port == port && s.Channel == channel;
        }

        /// <summary>The level on the input line of a sensor that is (or is not) active.</summary>
        static bool Raw(PositionSensor s, bool active)
        {
            return active != s.Invert;
        }

        void Check(char port, int channel)
        {
            if (!isOpen)
                throw new BoardException("Board is not open", null);
            if (port < 'A' || port > 'H')
                throw new BoardException("Invalid I/O port " + port, (int)BoardErrorCodes.ERROR_INVALID_IO_PORT);
            if (channel < 0 || channel > 15)
                throw new BoardException("Invalid channel " + channel, (int)BoardErrorCodes.ERROR_INVALID_IO_PORT_CHANNEL);
        }
    }
}
