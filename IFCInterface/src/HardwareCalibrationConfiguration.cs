/*
 * Holds calibration records for pressure regulators and sensors and moves them between memory, XML
 * files and a packed byte array. Load and Save hand the object to Storage for XML, while
 * LoadEEPROM and SaveEEPROM read and write both lists as counted records whose decimals are scaled
 * by 10000 into Int32. CreateDefaultConfiguration builds a fixed set from straight-line fits made
 * by GetSlopeAndOffset. The Find and Apply methods look up a live PressureSensor or
 * PressureRegulator by name or channel, and Apply copies the matched Slope and Offset onto it.
 */
namespace IFCInterface
{
	#region Using Directives

	using System.Collections.Generic;
	using System.Xml.Serialization;
	using System.IO;

	#endregion

	#region HardwareCalibrationConfiguration Class
	
	public class HardwareCalibrationConfiguration
	{
		List<PressureRegulatorCalibration> regulators = new List<PressureRegulatorCalibration>();
		public List<PressureRegulatorCalibration> Regulators
		{
			get{return this.regulators;}
		}
		
		List<PressureSensorCalibration> sensors = new List<PressureSensorCalibration>();
		public List<PressureSensorCalibration> Sensors
		{
			get{return this.sensors;}
		}
		
		public static HardwareCalibrationConfiguration Load( string path )
		{
			return (HardwareCalibrationConfiguration)Storage.LoadXml(typeof(HardwareCalibrationConfiguration), path);
		}
		
		public void Save( string path )
		{
			Storage.SaveXml(this, path );
		}
		
		public static HardwareCalibrationConfiguration LoadEEPROM(byte[] data)
		{
			// Copies the bytes into a stream and rewinds it so reading starts at the first byte.
			MemoryStream stream = new MemoryStream();
			stream.Write(data, 0, data.Length);
			stream.Seek(0, SeekOrigin.Begin);
			HardwareCalibrationConfiguration configuration = new HardwareCalibrationConfiguration();
			BinaryReader br = new BinaryReader(stream, System.Text.Encoding.ASCII);
			
			// Layout: an Int32 regulator count, then per record a length-prefixed name and four
			// Int32 values for MinimumVoltage, MaximumVoltage, Offset and Slope; the sensor count
			// and records follow in the same form. Data that ends early makes BinaryReader throw
			// EndOfStreamException.
			int regCount = br.ReadInt32();
			for (int i = 0; i < regCount; ++i)
			{
				PressureRegulatorCalibration cal = new PressureRegulatorCalibration();
				cal.Name = br.ReadString();
				// Each stored integer counts ten-thousandths, so 72500 reads back as 7.25.
				cal.MinimumVoltage = br.ReadInt32() / 10000.0m;
				cal.MaximumVoltage = br.ReadInt32() / 10000.0m;
				cal.Offset = br.ReadInt32() / 10000.0m;
				cal.Slope = br.ReadInt32() / 10000.0m;
				configuration.Regulators.Add(cal);
			}
			int sensCount = br.ReadInt32();
			for (int i = 0; i < sensCount; ++i)
			{
				PressureSensorCalibration cal = new PressureSensorCalibration();
				cal.Name = br.ReadString();
				cal.MinimumVoltage = br.ReadInt32() / 10000.0m;
				cal.MaximumVoltage = br.ReadInt32() / 10000.0m;
				cal.Offset = br.ReadInt32() / 10000.0m;
				cal.Slope = br.ReadInt32() / 10000.0m;
				configuration.Sensors.Add(cal);
			}
			return configuration;
		}
		
		public byte[] SaveEEPROM()
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(stream, System.Text.Encoding.ASCII);
			// Writes the layout LoadEEPROM reads; Channel is not part of it, so records loaded
			// back keep Channel 0.
			bw.Write(Regulators.Count);
			foreach (PressureRegulatorCalibration r in Regulators)
			{
				bw.Write(r.Name);
				// The cast truncates beyond four decimals: a slope of 0.137931... becomes 1379 and
				// reads back as 0.1379. A value whose scaled form falls outside the Int32 range
				// throws OverflowException.
				bw.Write((int)(r.MinimumVoltage * 10000));
				bw.Write((int)(r.MaximumVoltage * 10000));
				bw.Write((int)(r.Offset * 10000));
				bw.Write((int)(r.Slope * 10000));
			}
			bw.Write(Sensors.Count);
			foreach (PressureSensorCalibration s in Sensors)
			{
				bw.Write(s.Name);
				bw.Write((int)(s.MinimumVoltage * 10000));
				bw.Write((int)(s.MaximumVoltage * 10000));
				bw.Write((int)(s.Offset * 10000));
				bw.Write((int)(s.Slope * 10000));
			}
			// Closing flushes the writer before the bytes are taken; ToArray still works on the
			// closed MemoryStream.
			bw.Close();
			return stream.ToArray();
		}
		
		/// <summary>
		/// Builds two regulators and six sensors; their minimum and maximum voltages stay 0.
		/// </summary>
		public static HardwareCalibrationConfiguration CreateDefaultConfiguration()
		{
			HardwareCalibrationConfiguration configuration = new HardwareCalibrationConfiguration();
			decimal offset, slope;
			
			PressureRegulatorCalibration regulator = new PressureRegulatorCalibration();
			regulator.Name = "Regulator1";
			regulator.Channel = 0;
			// Line from pressure 0 at 0 V to 72.5 at 10 V: slope = 10 / 72.5 = 0.137931..., offset
			// = 0.
			PressureRegulatorCalibration.GetSlopeAndOffset( 0, 0, 72.5m, 10, out offset, out slope );
			regulator.Slope = slope;
			regulator.Offset = offset;
			configuration.Regulators.Add(regulator);
			
			regulator = new PressureRegulatorCalibration();
			regulator.Name = "Regulator2";
			regulator.Channel = 0;
			PressureRegulatorCalibration.GetSlopeAndOffset( 0, 0, 72.5m, 10, out offset, out slope );
			regulator.Slope = slope;
			regulator.Offset = offset;
			configuration.Regulators.Add(regulator);
			
			PressureSensorCalibration sensor = new PressureSensorCalibration();
			sensor.Name = "Tank";
			sensor.Channel = 4;
			// Line through 0.630 V at pressure 10 and 1.945 V at 40: slope = 30 / 1.315 ≈ 22.8137,
			// offset = 10 − 0.630 × 22.8137 ≈ −4.3726, so 1.945 V gives 40.
			PressureSensorCalibration.GetSlopeAndOffset(10, 0.630m, 40, 1.945m, out offset, out slope);
			sensor.Slope = slope;
			sensor.Offset = offset;
			configuration.Sensors.Add(sensor);
			
			sensor = new PressureSensorCalibration();
			sensor.Name = "Accumulator";
			sensor.Channel = 2;
			PressureSensorCalibration.GetSlopeAndOffset(10, 0.630m, 40, 1.945m, out offset, out slope);
			sensor.Slope = slope;
			sensor.Offset = offset;
			configuration.Sensors.Add(sensor);
			
			sensor = new PressureSensorCalibration();
			sensor.Name = "Port";
			sensor.Channel = 0;
			PressureSensorCalibration.GetSlopeAndOffset(10, 0.630m, 40, 1.945m, out offset, out slope);
			sensor.Slope = slope;
			sensor.Offset = offset;
			configuration.Sensors.Add(sensor);
			
			sensor = new PressureSensorCalibration();
			sensor.Name = "Compression";
			sensor.Channel = 5;
			PressureSensorCalibration.GetSlopeAndOffset(10, 0.630m, 40, 1.945m, out offset, out slope);
			sensor.Slope = slope;
			sensor.Offset = offset;
			configuration.Sensors.Add(sensor);
			
			sensor = new PressureSensorCalibration();
			sensor.Name = "Regulator1";
			sensor.Channel = 1;
			PressureSensorCalibration.GetSlopeAndOffset(10, 0.630m, 40, 1.945m, out offset, out slope);
			sensor.Slope = slope;
			sensor.Offset = offset;
			configuration.Sensors.Add(sensor);
			
			sensor = new PressureSensorCalibration();
			sensor.Name = "Regulator2";
			sensor.Channel = 3;
			PressureSensorCalibration.GetSlopeAndOffset(10, 0.630m, 40, 1.945m, out offset, out slope);
			sensor.Slope = slope;
			sensor.Offset = offset;
			configuration.Sensors.Add(sensor);
			return configuration;
		}
		
		/// <summary>
		/// Returns the first record in list order whose name or channel matches, so an earlier
		/// channel match beats a later name match; null when nothing matches.
		/// </summary>
		public PressureSensorCalibration FindPressureSensor(IFCInterface.PressureSensor sensor)
		{
			return sensors.Find(
				delegate(PressureSensorCalibration r){ return r.Name == sensor.Name || r.Channel == sensor.Channel; });
		}
		
		/// <summary>
		/// Same first-match rule as FindPressureSensor, applied to the regulators.
		/// </summary>
		public PressureRegulatorCalibration FindPressureRegulator(PressureRegulator reg)
		{
			return regulators.Find(
				delegate(PressureRegulatorCalibration r){ return r.Name == reg.Name || r.Channel == reg.Channel; });
		}
		
		/// <summary>
		/// Matches on name first and falls back to channel only when no name matches. A missing sensor throws,
		/// unlike a missing regulator.
		/// </summary>
		public void ApplyPressureSensorCalibration(IFCInterface.PressureSensor sensor)
		{
			PressureSensorCalibration calibration = sensors.Find(
				delegate(PressureSensorCalibration r){ return r.Name == sensor.Name; });
			if (calibration == null)
				calibration = sensors.Find(
					delegate(PressureSensorCalibration r){ return r.Channel == sensor.Channel; });
			if (calibration != null)
			{
				sensor.Slope = calibration.Slope;
				sensor.Offset = calibration.Offset;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException(string.Format("Pressure sensor {0} not found in calibration", sensor.Name));
			}
		}
		
		public void ApplyPressureRegulatorCalibration(IFCInterface.PressureRegulator reg)
		{
			// One pass matching name or channel, so the first record meeting either wins; unlike
			// the sensor version, the channel test does not wait for a name search to fail.
			PressureRegulatorCalibration calibration = regulators.Find(
				delegate(PressureRegulatorCalibration r){ return r.Name == reg.Name || r.Channel == reg.Channel; });
			if (calibration != null)
			{
				reg.Slope = calibration.Slope;
				reg.Offset = calibration.Offset;
			}
			else
			{
				// With no record, the regulator gets the default line from 0–72.5 pressure onto
				// 0–10 V instead of an exception.
				decimal offset, slope;
				PressureRegulatorCalibration.GetSlopeAndOffset( 0, 0, 72.5m, 10, out offset, out slope);
				reg.Slope = slope;
				reg.Offset = offset;
			}
		}
	}	
	#endregion
}
