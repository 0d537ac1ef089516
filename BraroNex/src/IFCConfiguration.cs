/*
 * Holds calibration records for pressure regulators and pressure sensors, and converts them to and
 * from an XML file and a compact binary image. Load and Save share one static XmlSerializer, while
 * LoadEEPROM and SaveEEPROM use the binary layout described below, storing each decimal as an
 * Int32 scaled by 10000. Both record types share one base class, and each adds a helper that fits
 * slope and offset through two calibration points.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace BraroNex
{
    public class IFCCalibrationConfiguration
    {
        /// <summary>
        /// Only a getter is exposed; XmlSerializer fills a get-only list property by adding to the
        /// list the field initializer created.
        /// </summary>
        public List<PressureRegulatorCalibration> Regulators
        {
            get { return regulators; }
        }

        private List<PressureRegulatorCalibration> regulators = new List<PressureRegulatorCalibration>();

        public List<PressureSensorCalibration> Sensors
        {
            get { return sensors; }
        }

        private List<PressureSensorCalibration> sensors = new List<PressureSensorCalibration>();

        /// <summary>
        /// Whichever of Load or Save runs first creates this, and later calls reuse it.
        /// </summary>
        private static XmlSerializer normalXmlSerializer;

        public static IFCCalibrationConfiguration Load(string path)
        {
            if (normalXmlSerializer == null)
                normalXmlSerializer = new XmlSerializer(typeof(IFCCalibrationConfiguration));
            IFCCalibrationConfiguration cconfig = null;
            // Disposing the reader closes the file even when Deserialize throws on malformed XML.
            using (StreamReader sr = new StreamReader(path))
            {
                cconfig = (IFCCalibrationConfiguration)normalXmlSerializer.Deserialize(sr);
            }
            return cconfig;
        }

        public void Save(string path)
        {
            if (normalXmlSerializer == null)
                normalXmlSerializer = new XmlSerializer(typeof(IFCCalibrationConfiguration));

            using (StreamWriter sw = new StreamWriter(path))
            {
                normalXmlSerializer.Serialize(sw, this);
            }
        }

        /// <summary>
        /// IFC calibration file format is the following
        /// 
        /// Int32 NumberOfRegulatorCalibration
        /// 
        /// Repeated for NumberOfRegulatorCalibration
        ///     7-bit encoded StringLengthInBytes
        ///     ASCIIBytes NameOfRegulator
        ///     Int32 Min (x 10000)
        ///     Int32 Max (x 10000)
        ///     Int32 Offset (x 10000)
        ///     Int32 Slope (x 10000)
        ///     
        /// Int32 NumberOfSensors
        /// 
        /// Repeated for NumberOfSensorCalibration
        ///     7-bit encoded StringLengthInBytes
        ///     ASCIIBytes NameOfSensor
        ///     Int32 Min (x 10000)
        ///     Int32 Max (x 10000)
        ///     Int32 Offset (x 10000)
        ///     Int32 Slope (x 10000)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static IFCCalibrationConfiguration LoadEEPROM(byte[] data)
        {
            // The bytes are copied into a new stream and rewound so reading starts at the
            // regulator count. Reading past the end throws EndOfStreamException, for example on
            // empty data or a count larger than the records present. Bytes after the last sensor
            // are ignored.
            MemoryStream ms = new MemoryStream();
            ms.Write(data, 0, data.Length);
            ms.Seek(0, SeekOrigin.Begin);

            IFCCalibrationConfiguration config = new IFCCalibrationConfiguration();
            BinaryReader br = new BinaryReader(ms, Encoding.ASCII);

            // A zero or negative count skips the loop and leaves the list empty.
            int nRegulator = br.ReadInt32();
            for (int i = 0; i < nRegulator; i++)
            {
                PressureRegulatorCalibration pro = new PressureRegulatorCalibration();
                // ReadString reads the 7-bit encoded length and then that many ASCII bytes, which
                // matches BinaryWriter.Write(string) in SaveEEPROM.
                pro.Name = br.ReadString();
                // The stored Int32 is the value times 10000, so 12345 reads back as 1.2345.
                pro.MinimumVoltage = (decimal)br.ReadInt32() / (decimal)10000;
                pro.MaximumVoltage = (decimal)br.ReadInt32() / (decimal)10000;
                pro.Offset = (decimal)br.ReadInt32() / (decimal)10000;
                pro.Slope = (decimal)br.ReadInt32() / (decimal)10000;
                config.Regulators.Add(pro);
            }

            // Sensor records follow the last regulator record with no separator, so this read
            // lands on the sensor count only if every regulator record was whole.
            int nSensor = br.ReadInt32();
            for (int i = 0; i < nSensor; i++)
            {
                PressureSensorCalibration pro = new PressureSensorCalibration();
                pro.Name = br.ReadString();
                pro.MinimumVoltage = (decimal)br.ReadInt32() / (decimal)10000;
                pro.MaximumVoltage = (decimal)br.ReadInt32() / (decimal)10000;
                pro.Offset = (decimal)br.ReadInt32() / (decimal)10000;
                pro.Slope = (decimal)br.ReadInt32() / (decimal)10000;
                config.Sensors.Add(pro);
            }
            return config;
        }

        public byte[] SaveEEPROM()
        {
            MemoryStream ms = new MemoryStream();
            
            // The ASCII encoding matches the reader. Characters outside ASCII are written as '?'.
            BinaryWriter bw = new BinaryWriter(ms, Encoding.ASCII);
            bw.Write(this.Regulators.Count);
            foreach (PressureRegulatorCalibration cv in this.Regulators)
            {
                bw.Write(cv.Name);
                // The cast truncates toward zero after scaling, so 1.23456 becomes 12345 and reads
                // back as 1.2345. A scaled value outside the Int32 range throws OverflowException.
                bw.Write((Int32)(cv.MinimumVoltage * 10000));
                bw.Write((Int32)(cv.MaximumVoltage * 10000));
                bw.Write((Int32)(cv.Offset * 10000));
                bw.Write((Int32)(cv.Slope * 10000));
            }

            bw.Write(this.Sensors.Count);
            foreach (PressureSensorCalibration cv in this.Sensors)
            {
                bw.Write(cv.Name);
                bw.Write((Int32)(cv.MinimumVoltage * 10000));
                bw.Write((Int32)(cv.MaximumVoltage * 10000));
                bw.Write((Int32)(cv.Offset * 10000));
                bw.Write((Int32)(cv.Slope * 10000));
            }
            // Closing flushes the writer first. ToArray still returns the bytes of a closed
            // MemoryStream.
            bw.Close();
            return ms.ToArray();
        }
    }

    [Serializable]
    public class IFCObjectCalibration
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private decimal minimumVoltage;
        public decimal MinimumVoltage
        {
            get { return minimumVoltage; }
            set { minimumVoltage = value; }
        }
        private decimal maximumVoltage;
        public decimal MaximumVoltage
        {
            get { return maximumVoltage; }
            set { maximumVoltage = value; }
        }
        private decimal slope;
        public decimal Slope
        {
            get { return slope; }
            set { slope = value; }
        }
        private decimal offset;
        public decimal Offset
        {
            get { return offset; }
            set { offset = value; }
        }
    }

    [Serializable]
    public class PressureRegulatorCalibration : IFCObjectCalibration
    {
        /// <summary>
        /// Fits voltage = offset + slope × pressure. For example, 0 at 1 V and 100 at 5 V give
        /// slope 4 / 100 = 0.04 and offset 1. Equal pressures throw DivideByZeroException.
        /// </summary>
        public static void GetSlopeAndOffset(decimal lowPressure, decimal lowVoltage,
            decimal highPressure, decimal highVoltage,out decimal offset, out decimal slope)
        {
            slope = (highVoltage - lowVoltage) / (highPressure - lowPressure);
            offset = lowVoltage - lowPressure * slope;
        }
    }

    [Serializable]
    public class PressureSensorCalibration : IFCObjectCalibration
    {
        /// <summary>
        /// Fits the inverse line, pressure = offset + slope × voltage. The same points give slope
        /// 100 / 4 = 25 and offset 0 − 1 × 25 = −25. Equal voltages throw DivideByZeroException.
        /// </summary>
        public static void GetSlopeAndOffset(decimal lowPressure, decimal lowVoltage,
            decimal highPressure, decimal highVoltage, out decimal offset, out decimal slope)
        {
            slope = (highPressure - lowPressure) / (highVoltage - lowVoltage);
            offset = lowPressure - lowVoltage * slope;
        }
    }
}
