/*
 * Holds the instrument's hardware description: serial-port and timing settings, a pneumatic tree
 * rooted at MainTank, standalone sensors and actuators, and the accepted chip barcode prefixes.
 * The tree is read and written as XML through Storage, or built in code by
 * CreateDefaultConfiguration. Either way, AfterLoad must run next. It walks tank, regulators,
 * isolators, nested isolators and valves to fill the flat All* lists and set parent links. Most
 * Find methods search those flat lists by case-insensitive name. ApplyCalibration walks the same
 * tree to push calibration values onto it, and Duplicate produces an independent copy through an
 * XML round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace IFCInterface
{
    /// <summary>
    /// Describes the instrument hardware and its XML form. The All* lists are built by AfterLoad
    /// and are not serialized.
    /// </summary>
    public class HardwareConfiguration
    {
        /// <summary>
        /// Devices that sit outside the tank tree. AfterLoad merges the pressureSensors entries
        /// into AllSensors after the tank sensor, and ApplyCalibration calibrates them last.
        /// </summary>
        private List<PressureSensor> pressureSensors = new List<PressureSensor>();
        private List<PositionSensor> positionSensors = new List<PositionSensor>();
        private List<PistonActuator> pistonActuators = new List<PistonActuator>();
        private List<TemperatureSensor> temperatureSensors = new List<TemperatureSensor>();
        /// <summary>
        /// AfterLoad only appends to these lists and never creates them, so they rely on these
        /// initializers to be non-null.
        /// </summary>
        private List<PressureRegulator> allRegulators = new List<PressureRegulator>();
        private List<PressureSensor> allSensors = new List<PressureSensor>();
        private List<Isolator> allIsolators = new List<Isolator>();
        private List<Valve> allValves = new List<Valve>();
        private List<PinActuator> allPins = new List<PinActuator>();
        /// <summary>
        /// CreateDefaultConfiguration never sets these values, so a default configuration keeps
        /// exactly these numbers.
        /// </summary>
        private int ackTimeout = 5000;
        private int commandTimeout = 2000;
        private string boardSerialPort = "COM2";
        private int boardSerialPortSpeed = 19200;
        private string barcodeReaderSerialPort = "COM3";
        private int barcodeReaderSerialPortSpeed = 19200;
        /// <summary>
        /// Default line numbers for board reset and the barcode reader's power and light.
        /// </summary>
        private int boardResetLine = 0;
        private int barcodeReaderPowerLine = 2;
        private int barcodeReaderLightLine = 1;
        private int bootDelay = 3;
        private bool hasBarcode = true;

        /// <summary>
        /// Starts empty, and SupportsChip accepts every barcode while it stays empty.
        /// </summary>
        private List<string> supportedChips = new List<string>();

        public int AckTimeout { get { return ackTimeout; } set { ackTimeout = value; } }
        public int CommandTimeout { get { return commandTimeout; } set { commandTimeout = value; } }
        public string BoardSerialPort { get { return boardSerialPort; } set { boardSerialPort = value; } }
        public int BoardSerialPortSpeed { get { return boardSerialPortSpeed; } set { boardSerialPortSpeed = value; } }
        public string BarcodeReaderSerialPort { get { return barcodeReaderSerialPort; } set { barcodeReaderSerialPort = value; } }
        public int BarcodeReaderSerialPortSpeed { get { return barcodeReaderSerialPortSpeed; } set { barcodeReaderSerialPortSpeed = value; } }
        public int BoardResetLine { get { return boardResetLine; } set { boardResetLine = value; } }
        public int BarcodeReaderPowerLine { get { return barcodeReaderPowerLine; } set { barcodeReaderPowerLine = value; } }
        public int BarcodeReaderLightLine { get { return barcodeReaderLightLine; } set { barcodeReaderLightLine = value; } }

        public int BootDelay { get { return bootDelay; } set { bootDelay = value; } }

        public bool HasBarcode { get { return hasBarcode; } set { hasBarcode = value; } }

        /// <summary>
        /// SupportsChip reads Count without a null check, so this list must not be set to null.
        /// </summary>
        public List<string> SupportedChips { get { return supportedChips; } set { supportedChips = value; } }

        private string name;

        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Root of the pneumatic tree. ApplyCalibration does nothing when it is null.
        /// </summary>
        private Tank mainTank;
        /// <summary>
        /// FindTemperatureSensor searches this heater's sensors after the standalone temperature
        /// sensors.
        /// </summary>
        private HeaterController heater;
        private RFIDController rfid;

        public Tank MainTank { get { return mainTank; } set { mainTank = value; } }
        /// <summary>
        /// These properties have getters only, so callers change the lists in place.
        /// CreateDefaultConfiguration adds its standalone devices this way.
        /// </summary>
        public List<PressureSensor> PressureSensors {get { return pressureSensors; }}
        public List<PositionSensor> PositionSensors { get { return positionSensors; } }
        public List<PistonActuator> PistonActuators { get { return pistonActuators; } }
        public List<TemperatureSensor> TemperatureSensors { get { return temperatureSensors; } }
        public HeaterController Heater { get { return heater; } set { heater = value; } }
        public RFIDController RFID { get { return rfid; } set { rfid = value; } }
        /// <summary>
        /// Load must go through AfterLoad, or the All* lists stay empty and the parent links stay
        /// unset.
        /// </summary>
        public static HardwareConfiguration Load(string path)
        {
           // AfterLoad returns the same object, so the loaded instance itself comes back with its
           // indexes built.
           return ((HardwareConfiguration)Storage.LoadXml(typeof(HardwareConfiguration), path)).AfterLoad();
        }

        public void Save(string path)
        {
            // The All* lists are marked XmlIgnore, so only the tree is written. Reading the file
            // back must go through Load to rebuild them.
            Storage.SaveXml(this, path);
        }

        /// <summary>
        /// Name matching ignores case. Unlike the other Find methods, this one throws when nothing
        /// matches instead of returning null.
        /// </summary>
        public PistonActuator FindPistonActuator(string name)
        {
            // Returns the first match in list order. The three-argument string.Compare ignores
            // case using the current culture.
            PistonActuator r = pistonActuators.Find(delegate(PistonActuator rr) { return string.Compare(rr.Name, name, true) == 0; });
            if (r != null) return r;
            // A caller that may ask for an absent name has to catch this exception, because no
            // null is returned.
            throw new ArgumentOutOfRangeException(string.Format("Unable to find piston actuator {0}", name));
        }

        public PositionSensor FindPositionSensor(string name)
        {
            // Only the standalone list is searched. Sensors held inside piston or pin actuators,
            // such as "ShuttleIn" or "Accu1PinUp", are not found here.
            PositionSensor r = positionSensors.Find(delegate(PositionSensor rr) { return string.Compare(rr.Name, name, true) == 0; });
            if (r != null) return r;
            throw new ArgumentOutOfRangeException(string.Format("Unable to find position sensor {0}", name));
        }

        /// <summary>
        /// Builds the default layout. The tree is tank, then regulators, then isolators (with one
        /// nested level), then valves, then pin actuators. Ports are letters and channels are line
        /// numbers.
        /// </summary>
        public static HardwareConfiguration CreateDefaultConfiguration()
        {
            HardwareConfiguration rval = new HardwareConfiguration();
            rval.Name = "IFC";
            // The field and the MainTank property refer to the same object, so the following lines
            // can use either one.
            rval.mainTank = new Tank();
            rval.MainTank.Name = "Tank";
            rval.MainTank.Pump = new Pump();
            rval.MainTank.Pump.Name = "Pump";
            rval.MainTank.Pump.Timeout = 200;
            rval.MainTank.Pump.Channel = 6;
            rval.MainTank.Pump.Port = 'D';
            rval.MainTank.PurgeValve = new Valve();
            rval.MainTank.PurgeValve.Name = "PurgeTank";
            rval.MainTank.PurgeValve.Port = 'B';
            rval.MainTank.PurgeValve.Channel = 6;

            rval.MainTank.SystemPurgeValve = new Valve();
            rval.MainTank.SystemPurgeValve.Name = "SystemPurge";
            rval.MainTank.SystemPurgeValve.Port = 'B';
            rval.MainTank.SystemPurgeValve.Channel = 13;

            
            rval.MainTank.LowPressure = 50;
            rval.MainTank.HighPressure = 80;
            // AfterLoad indexes this sensor first, so channel 4 is claimed by "Tank" before any
            // other pressure sensor.
            rval.MainTank.Sensor = new PressureSensor();
            rval.MainTank.Sensor.Name = "Tank";
            rval.MainTank.Sensor.Channel = 4;

            PressureSensor compressionSensor = new PressureSensor();
            compressionSensor.Name = "Compression";
            compressionSensor.Channel = 5;
            // This sensor is not under the tank, so it goes in the standalone list. Its channel 5
            // is still free when AfterLoad reaches it, so it enters AllSensors second.
            rval.pressureSensors.Add(compressionSensor);

            // The position sensors of a piston actuator live only inside it and are reached
            // through the actuator, not through PositionSensors.
            PistonActuator actZ = new PistonActuator();
            actZ.Name = "Z";
            actZ.RetractedSensor = new PositionSensor();
            actZ.RetractedSensor.Name = "ZDown";
            actZ.RetractedSensor.Port = 'B';
            actZ.RetractedSensor.Channel = 4;
            actZ.ExtendedSensor = new PositionSensor();
            // The extended sensor has the same name as the retracted one, so a name lookup cannot
            // tell them apart.
            actZ.ExtendedSensor.Name = "ZDown";
            actZ.ExtendedSensor.Port = 'B';
            actZ.ExtendedSensor.Channel = 3;
            // Z and Shuttle both drive port F, on channels 0 and 1.
            actZ.Port = 'F';
            actZ.Channel = 0;
            actZ.MoveTime = 5;
            rval.PistonActuators.Add(actZ);

            PistonActuator actS = new PistonActuator();
            actS.Name = "Shuttle";
            actS.RetractedSensor = new PositionSensor();
            actS.RetractedSensor.Name = "ShuttleIn";
            actS.RetractedSensor.Port = 'C';
            actS.RetractedSensor.Channel = 13;
            // Both shuttle sensors are inverted. The Z sensors leave Invert unset.
            actS.RetractedSensor.Invert = true;
            actS.ExtendedSensor = new PositionSensor();
            actS.ExtendedSensor.Name = "ShuttleOut";
            actS.ExtendedSensor.Port = 'C';
            actS.ExtendedSensor.Channel = 14;
            actS.ExtendedSensor.Invert = true;
            actS.Port = 'F';
            actS.Channel = 1;
            actS.MoveTime = 6;            
            rval.PistonActuators.Add(actS);

            // These three sensors go into the standalone list, so FindPositionSensor can find them
            // by name.
            PositionSensor chipPresence = new PositionSensor();
            chipPresence.Name = "ChipPresence";
            chipPresence.Port = 'A';
            chipPresence.Channel = 9;
            chipPresence.Invert = true;           
            rval.PositionSensors.Add(chipPresence);

            PositionSensor interfacePresence = new PositionSensor();
            interfacePresence.Name = "InterfacePlatePresence";
            interfacePresence.Invert = true;
            interfacePresence.Port = 'A';
            interfacePresence.Channel = 6;
            rval.PositionSensors.Add(interfacePresence);

            PositionSensor chipOrientation = new PositionSensor();
            chipOrientation.Name = "ChipOrientation";
            chipOrientation.Port = 'A';
            chipOrientation.Invert = false;
            chipOrientation.Channel = 7;
            rval.PositionSensors.Add(chipOrientation);
            

            // The regulator is added to the list before its fields are set. The list holds the
            // reference, so the later assignments still reach the stored entry.
            CDKPressureRegulator cdk1 = new CDKPressureRegulator();
            rval.MainTank.Regulators.Add(cdk1);
            // Both regulators use a 0 to 10 voltage span. Their output channels are 0 and 3.
            cdk1.MinimumVoltage = 0;
            cdk1.MaximumVoltage = 10;
            cdk1.Channel = 0;
            cdk1.Name = "Regulator1";
            cdk1.PowerPort = 'G';
            // Both regulators share power line G15.
            cdk1.PowerChannel = 15;
            cdk1.MinPressure = 0.1m;
            cdk1.Sensor = new PressureSensor();
            cdk1.Sensor.Name = "Regulator1";
            // The regulator sensors are named like their regulators.
            // FindPressureSensor("Regulator1") therefore returns this sensor on channel 1, not the
            // regulator.
            cdk1.Sensor.Channel = 1;
            
            CDKPressureRegulator cdk2 = new CDKPressureRegulator();
            rval.MainTank.Regulators.Add(cdk2);
            cdk2.MinimumVoltage = 0;
            cdk2.MaximumVoltage = 10;
            cdk2.Channel = 3;
            cdk2.Name = "Regulator2";
            cdk2.PowerPort = 'G';
            cdk2.PowerChannel = 15;
            cdk2.MinPressure = 0.1m;
            cdk2.Sensor = new PressureSensor();
            cdk2.Sensor.Name = "Regulator2";
            cdk2.Sensor.Channel = 3;
            
            // The outer isolator hangs off Regulator1 and holds four nested isolators. AfterLoad
            // sets ParentIsolator on each nested one to point here.
            Isolator accuIsolation = new Isolator();
            cdk1.Isolators.Add(accuIsolation); 
            accuIsolation.Name = "AccuIsolation";
            accuIsolation.Port = 'D';
            accuIsolation.Channel = 15;

            Isolator acc1Iso = new Isolator();
            accuIsolation.Isolators.Add(acc1Iso);
            acc1Iso.Name = "Accu1Isolation";
            acc1Iso.Port='D';
            acc1Iso.Channel = 2;
            Isolator acc2Iso = new Isolator();
            accuIsolation.Isolators.Add(acc2Iso);
            acc2Iso.Name = "Accu2Isolation";
            acc2Iso.Port = 'D';
            acc2Iso.Channel = 1;
            // This isolator is added without a local variable and then fetched back as the last
            // list entry.
            accuIsolation.Isolators.Add(new Isolator());
            // Nothing is added between these lines, so Count-1 always refers to the isolator just
            // added.
            accuIsolation.Isolators[accuIsolation.Isolators.Count-1].Name = "Accu3Isolation";
            accuIsolation.Isolators[accuIsolation.Isolators.Count - 1].Port = 'B'; 
            accuIsolation.Isolators[accuIsolation.Isolators.Count - 1].Channel = 7;
            // The reference is kept so that the Accu3 valve can be attached to this isolator
            // further down.
            Isolator acc3Iso = accuIsolation.Isolators[accuIsolation.Isolators.Count - 1];
            Isolator acc4Iso = new Isolator();
            accuIsolation.Isolators.Add(acc4Iso);
            acc4Iso.Name = "Accu4Isolation";
            acc4Iso.Port = 'B';
            acc4Iso.Channel = 8;

            // The accumulator sensor belongs to the outer isolator, not to any of the four nested
            // ones.
            PressureSensor accuSensor1 = new PressureSensor();
            accuSensor1.Name = "Accumulator";
            accuSensor1.Channel = 2;
            accuIsolation.Sensor = accuSensor1;
            
            // This valve sits in a nested isolator, so AfterLoad sets its Parent to Accu1Isolation
            // and adds its pin to AllPins, which lets FindPin("Accu1Pin") find it. The pin's Down
            // and Up sensors go into no list.
            Valve acc1Valve = new Valve();
            acc1Iso.Valves.Add(acc1Valve);
            acc1Valve.Name = "Accu1";
            acc1Valve.Port = 'G';
            acc1Valve.Channel = 2;
            acc1Valve.Actuator = new PinActuator();
            acc1Valve.Actuator.Name = "Accu1Pin";
            acc1Valve.Actuator.MoveTime = 3;
            acc1Valve.Actuator.Port = 'G';
            acc1Valve.Actuator.Channel = 0;
            acc1Valve.Actuator.DownSensor = new PositionSensor();
            acc1Valve.Actuator.DownSensor.Name = "Accu1PinDown";
            acc1Valve.Actuator.DownSensor.Port = 'C';
            acc1Valve.Actuator.DownSensor.Channel = 1;
            acc1Valve.Actuator.UpSensor = new PositionSensor();
            acc1Valve.Actuator.UpSensor.Name = "Accu1PinUp";
            acc1Valve.Actuator.UpSensor.Port = 'C';
            acc1Valve.Actuator.UpSensor.Channel = 2;

            Valve acc2Valve = new Valve();
            acc2Iso.Valves.Add(acc2Valve);
            acc2Valve.Name = "Accu2";
            acc2Valve.Port = 'G';
            acc2Valve.Channel = 3;
            acc2Valve.Actuator = new PinActuator();
            acc2Valve.Actuator.Name = "Accu2Pin";
            acc2Valve.Actuator.MoveTime = 3;
            acc2Valve.Actuator.Port = 'G';
            acc2Valve.Actuator.Channel = 1;
            acc2Valve.Actuator.DownSensor = new PositionSensor();
            acc2Valve.Actuator.DownSensor.Name = "Accu2PinDown";
            acc2Valve.Actuator.DownSensor.Port = 'C';
            acc2Valve.Actuator.DownSensor.Channel = 3;
            acc2Valve.Actuator.UpSensor = new PositionSensor();
            acc2Valve.Actuator.UpSensor.Name = "Accu2PinUp";
            acc2Valve.Actuator.UpSensor.Port = 'C';
            acc2Valve.Actuator.UpSensor.Channel = 4;

            // Accu4 is built before Accu3, but AllValves follows isolator order. The result is
            // Accu1, Accu2, Accu3, Accu4, then Port1 and Port2.
            Valve acc4Valve = new Valve();
            acc4Iso.Valves.Add(acc4Valve);
            acc4Valve.Name = "Accu4";
            acc4Valve.Port = 'D';
            acc4Valve.Channel = 0;
            acc4Valve.Actuator = new PinActuator();
            acc4Valve.Actuator.Name = "Accu4Pin";
            acc4Valve.Actuator.MoveTime = 3;
            acc4Valve.Actuator.Port = 'D';
            acc4Valve.Actuator.Channel = 4;
            acc4Valve.Actuator.DownSensor = new PositionSensor();
            acc4Valve.Actuator.DownSensor.Name = "Accu4PinDown";
            acc4Valve.Actuator.DownSensor.Port = 'F';
            acc4Valve.Actuator.DownSensor.Channel = 6;
            acc4Valve.Actuator.UpSensor = new PositionSensor();
            acc4Valve.Actuator.UpSensor.Name = "Accu4PinUp";
            acc4Valve.Actuator.UpSensor.Port = 'B';
            acc4Valve.Actuator.UpSensor.Channel = 2;
            Valve acc3Valve = new Valve();
            acc3Iso.Valves.Add(acc3Valve);
            acc3Valve.Name = "Accu3";
            acc3Valve.Port = 'D';
            acc3Valve.Channel = 3;
            acc3Valve.Actuator = new PinActuator();
            acc3Valve.Actuator.Name = "Accu3Pin";
            acc3Valve.Actuator.MoveTime = 3;
            acc3Valve.Actuator.Port = 'D';
            acc3Valve.Actuator.Channel = 5;
            acc3Valve.Actuator.DownSensor = new PositionSensor();
            acc3Valve.Actuator.DownSensor.Name = "Accu3PinDown";
            acc3Valve.Actuator.DownSensor.Port = 'D';
            acc3Valve.Actuator.DownSensor.Channel = 10;
            acc3Valve.Actuator.UpSensor = new PositionSensor();
            acc3Valve.Actuator.UpSensor.Name = "Accu3PinUp";
            acc3Valve.Actuator.UpSensor.Port = 'D';
            acc3Valve.Actuator.UpSensor.Channel = 9;
            
            // This isolator hangs off Regulator2 and has no nested isolators. Its sensor on
            // channel 0 is the last one to enter AllSensors.
            Isolator portIsolation = new Isolator();
            cdk2.Isolators.Add(portIsolation);
            portIsolation.Name = "PortIsolation";
            portIsolation.Port = 'D';
            portIsolation.Channel = 14;

            PressureSensor portSensor = new PressureSensor();
            portSensor.Name = "Port";
            portSensor.Channel = 0;
            portIsolation.Sensor = portSensor;
            // port selector valves
            Valve port1valve = new Valve();
            // The port valves have no actuators, so they add nothing to AllPins. They sit directly
            // on the isolator, so AfterLoad sets their Parent to PortIsolation.
            portIsolation.Valves.Add(port1valve);
            port1valve.Name = "Port1";
            port1valve.Port = 'D';
            port1valve.Channel = 11;

            Valve port2valve = new Valve();
            portIsolation.Valves.Add(port2valve);
            port2valve.Name = "Port2";
            port2valve.Port = 'D';
            port2valve.Channel = 12;

            // Barcode prefixes. SupportsChip matches them with StartsWith.
            rval.supportedChips.Add("113");
            // Each entry is a prefix. For example, "1131234" is accepted through "113", and
            // "1121234" matches no entry.
            rval.supportedChips.Add("114");
            rval.supportedChips.Add("115");
            rval.supportedChips.Add("124");
            rval.supportedChips.Add("138");
            rval.supportedChips.Add("136");
            rval.supportedChips.Add("555");
            // The tree was built in memory, so running AfterLoad here makes the Find methods work
            // without a save and load.
            return rval.AfterLoad();
        }
        
        /// <summary>
        /// Derived lists that are never written to XML. Load, CreateDefaultConfiguration and
        /// Duplicate rebuild them through AfterLoad.
        /// </summary>
        [XmlIgnore]
        public List<PressureRegulator> AllRegulators { get { return allRegulators; } }
        [XmlIgnore]
        public List<PressureSensor> AllSensors { get { return allSensors; } }
        [XmlIgnore]
        public List<Isolator> AllIsolators { get { return allIsolators; } }
        [XmlIgnore]
        public List<Valve> AllValves { get { return allValves; } }
        [XmlIgnore]
        public List<PinActuator> AllPins { get { return allPins; } }

        /// <summary>
        /// Fills the All* lists and the parent links from the serialized tree. It appends without
        /// clearing, so calling it twice on one object duplicates entries. MainTank must not be
        /// null.
        /// </summary>
        public HardwareConfiguration AfterLoad()
        {
            // Pressure sensors are deduplicated by channel. When two sensors share a channel, only
            // the first one met stays in AllSensors, and FindPressureSensor cannot find the other.
            // Valves and pins are not deduplicated.
            List<int> usedChannels = new List<int>();
            // With the default tree, the channels are met in the order 4, 5, 1, 2, 3, 0. All six
            // are distinct, so AllSensors holds Tank, Compression, Regulator1, Accumulator,
            // Regulator2 and Port, in that order.
            if (mainTank.Sensor != null)
            {
                usedChannels.Add(mainTank.Sensor.Channel);
                allSensors.Add(mainTank.Sensor);
            }
            // Standalone sensors come after the tank sensor, so on a shared channel the tank
            // sensor is the one kept.
            foreach (PressureSensor ps in pressureSensors)
            {
                if (!usedChannels.Contains(ps.Channel))
                {
                    usedChannels.Add(ps.Channel);
                    allSensors.Add(ps);
                }
            }
            foreach (PressureRegulator pr in MainTank.Regulators)
            {
                allRegulators.Add(pr);
                // Regulators get their Parent set to the tank. No such link is set on the tank's
                // own sensor or valves.
                pr.Parent = mainTank;
                if (pr.Sensor != null)
                {
                    if (!usedChannels.Contains(pr.Sensor.Channel))
                    {
                        usedChannels.Add(pr.Sensor.Channel);
                        allSensors.Add(pr.Sensor);
                    }
                }
                foreach (Valve v in pr.Valves)
                {
                    // Valves placed directly under a regulator get ParentRegulator. Valves under
                    // an isolator get Parent instead.
                    v.ParentRegulator = pr;
                    allValves.Add(v);
                    if (v.Sensor != null)
                    {
                        if (!usedChannels.Contains(v.Sensor.Channel))
                        {
                            usedChannels.Add(v.Sensor.Channel);
                            allSensors.Add(v.Sensor);
                        }
                    }
                    if (v.Actuator != null)
                    {
                        allPins.Add(v.Actuator);
                    }
                }               
                foreach (Isolator i in pr.Isolators)
                {
                    if (i.Sensor != null)
                    {
                        if (!usedChannels.Contains(i.Sensor.Channel))
                        {
                            usedChannels.Add(i.Sensor.Channel);
                            allSensors.Add(i.Sensor);
                        }
                    }
                    allIsolators.Add(i);
                    // Outer isolators get only ParentRegulator. ParentIsolator is set only on the
                    // nested level below.
                    i.ParentRegulator = pr;
                    // The walk goes exactly one level below a regulator's isolators. With the
                    // defaults, AllIsolators becomes AccuIsolation, Accu1 to Accu4 Isolation, then
                    // PortIsolation.
                    foreach (Isolator ii in i.Isolators)
                    {
                        if (ii.Sensor != null)
                        {
                            if (!usedChannels.Contains(ii.Sensor.Channel))
                            {
                                usedChannels.Add(ii.Sensor.Channel);
                                allSensors.Add(ii.Sensor);
                            }
                        }
                        // Each nested isolator links to its outer isolator and to the regulator.
                        ii.ParentIsolator = i;
                        ii.ParentRegulator = pr;
                        allIsolators.Add(ii);
                        // A nested isolator's valves are indexed before its outer isolator's own
                        // valves, which fixes their order in AllValves.
                        foreach (Valve v in ii.Valves)
                        {
                            v.Parent = ii;
                            allValves.Add(v);
                            if (v.Sensor != null)
                            {
                                if (!usedChannels.Contains(v.Sensor.Channel))
                                {
                                    usedChannels.Add(v.Sensor.Channel);
                                    allSensors.Add(v.Sensor);
                                }
                            }
                            if (v.Actuator != null)
                            {
                                allPins.Add(v.Actuator);
                            }
                        }
                    }
                    foreach (Valve v in i.Valves)
                    {
                        v.Parent = i;
                        allValves.Add(v);
                        if (v.Sensor != null)
                        {
                            if (!usedChannels.Contains(v.Sensor.Channel))
                            {
                                usedChannels.Add(v.Sensor.Channel);
                                allSensors.Add(v.Sensor);
                            }
                        }
                        if (v.Actuator != null)
                        {
                            allPins.Add(v.Actuator);
                        }
                    }
                }
            }
            // Returning the instance lets Load, CreateDefaultConfiguration and Duplicate chain
            // this call.
            return this;
        }

        /// <summary>
        /// Calibration walks the same tree as AfterLoad, but it does not deduplicate by channel, so
        /// a shared sensor can be calibrated more than once. Pressure sensors are calibrated last.
        /// </summary>
        public void ApplyCalibration(HardwareCalibrationConfiguration cal)
        {
            if (MainTank == null) return;
            if (MainTank.Sensor != null)
                cal.ApplyPressureSensorCalibration(MainTank.Sensor);
            foreach (PressureRegulator pr in MainTank.Regulators)
            {
                // Each regulator is calibrated before its own sensor.
                cal.ApplyPressureRegulatorCalibration(pr);
                if (pr.Sensor != null)
                    cal.ApplyPressureSensorCalibration(pr.Sensor);
                foreach (Valve v in pr.Valves)
                {
                    if (v.Sensor != null)
                        cal.ApplyPressureSensorCalibration(v.Sensor);
                }               
                foreach (Isolator i in pr.Isolators)
                {
                    if (i.Sensor != null)
                        cal.ApplyPressureSensorCalibration(i.Sensor);
                    // Unlike AfterLoad, this walk handles an isolator's own valves before its
                    // nested isolators.
                    foreach (Valve v in i.Valves)
                    {
                        if (v.Sensor != null)
                            cal.ApplyPressureSensorCalibration(v.Sensor);
                    }
                    foreach (Isolator ii in i.Isolators)
                    {
                        if (ii.Sensor != null)
                            cal.ApplyPressureSensorCalibration(ii.Sensor);
                        foreach (Valve v in ii.Valves)
                        {
                            if (v.Sensor != null)
                                cal.ApplyPressureSensorCalibration(v.Sensor);
                        }
                    }
                }
            }
            // Every standalone pressure sensor is calibrated. Temperature sensors, position
            // sensors and pin actuators are not passed to the calibration here.
            foreach (PressureSensor s in pressureSensors)
            {
                cal.ApplyPressureSensorCalibration(s);
            }
        }

        /// <summary>
        /// An empty list, or a null or empty barcode, is accepted. Otherwise the barcode must start
        /// with one of the listed prefixes, compared case-sensitively.
        /// </summary>
        public bool SupportsChip(string barcode)
        {
            // The checks short-circuit, so an empty prefix list accepts the barcode even when it
            // is null.
            if (supportedChips.Count == 0 || string.IsNullOrEmpty(barcode)) return true;
            foreach (string s in supportedChips)
            {
                // The first matching prefix returns, so the order of the prefix list has no effect
                // on the result.
                if (barcode.StartsWith(s)) return true;
            }
            return false;
        }

        /// <summary>
        /// Deep copy through an XML round trip. Only serialized members survive, and the All* lists
        /// are rebuilt on the copy.
        /// </summary>
        public HardwareConfiguration Duplicate()
        {
            XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(HardwareConfiguration));
            MemoryStream ms = new MemoryStream();
            xs.Serialize(ms, this);
            // Serialize leaves the stream at its end, so it is rewound before Deserialize reads
            // the data back.
            ms.Position = 0;
            HardwareConfiguration rval = (HardwareConfiguration)xs.Deserialize(ms);
            // The copy is built from fresh objects, so changing it leaves the original untouched.
            return rval.AfterLoad();
        }
        /// <summary>
        /// Searches AllRegulators, so it finds nothing before AfterLoad. It returns null on no
        /// match, unlike FindPistonActuator.
        /// </summary>
        public PressureRegulator FindRegulator(string name)
        {
            foreach (PressureRegulator r in allRegulators)
            {
                if (string.Compare(r.Name, name, true) == 0) return r;
            }
            return null; 
        }
        
        /// <summary>
        /// Only sensors in AllSensors are searched, so this returns nothing until AfterLoad has
        /// run.
        /// </summary>
        public PressureSensor FindPressureSensor(string name)
        {
            foreach (PressureSensor p in allSensors)
            {
                if (string.Compare(name, p.Name, true) == 0) return p;
            }

            return null;
        }

        /// <summary>
        /// Standalone temperature sensors are checked before those in the heater. The first
        /// case-insensitive match wins.
        /// </summary>
        public TemperatureSensor FindTemperatureSensor(string name)
        {
            foreach (TemperatureSensor p in temperatureSensors)
            {
                if (string.Compare(name, p.Name, true) == 0) return p;
            }
            // Both the heater and its sensor list may be null, and either case skips the search.
            if (Heater != null && Heater.TemperatureSensors != null)
            {
                foreach (TemperatureSensor p in Heater.TemperatureSensors)
                {
                    if (string.Compare(name, p.Name, true) == 0) return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first match in AllValves order. Valves are not deduplicated, so any later
        /// valve with the same name is never returned.
        /// </summary>
        public Valve FindValve(string name)
        {
            foreach (Valve v in allValves)
            {
                if (string.Compare(v.Name, name, true) == 0) return v;
            }

            return null;
        }

        /// <summary>
        /// Outer and nested isolators are both in AllIsolators, so a name from either level is
        /// found.
        /// </summary>
        public Isolator FindIsolator(string name)
        {
            foreach (Isolator i in allIsolators)
            {
                if (string.Compare(i.Name, name, true) == 0) return i;
            }

            return null;
        }

        /// <summary>
        /// Only pins attached to valves are in AllPins. Piston actuators are searched by
        /// FindPistonActuator instead.
        /// </summary>
        public PinActuator FindPin(string name)
        {
            foreach (PinActuator p in allPins)
            {
                if (string.Compare(p.Name, name, true) == 0) return p;
            }

            return null;
        }

    }
}
