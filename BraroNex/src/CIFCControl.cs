/*
 * Wraps a native instrument-control library, loaded from IFCControl.dll through P/Invoke, in one
 * process-wide object that callers get from GetSingleton. The constructor creates a native command
 * object, and the wrappers pass its handle as the first argument, except ConsolePrint.
 * ReleaseSingleton or the finalizer disposes that handle. Init or InitSimple must succeed before
 * FinishInit does anything, and Close clears that state so initialisation can run again. Most
 * wrappers turn a negative native status into an IFCExceptions holding the code as text. The
 * EEPROM helpers build a word-addressed layout on ReadEprom and WriteEprom that holds a marker
 * word, a board serial and a hashed calibration blob.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace BraroNex
{
	public class CIFCControl
	{
		/// <summary>
		/// Guards creation and release of the singleton and the init flag in Init, InitSimple and
		/// FinishInit; the device calls themselves run without it.
		/// </summary>
		private static object syncLock = new object();
	
		/// <summary>
		/// Handle of the native command object. It is static, so every instance and every wrapper
		/// share it, and constructing a new instance overwrites it.
		/// </summary>
		private static IntPtr m_pNativeCtrl;
		/// <summary>
		/// Set once Init or InitSimple succeeds and cleared by Close. Both init methods skip the
		/// native call while it is true, and FinishInit acts only while it is true.
		/// </summary>
		private static bool m_InitFlag;
		/// <summary>
		/// Typed as object and cast back in GetSingleton; null means the next GetSingleton call
		/// creates a new native object.
		/// </summary>
		private static object instance;
            /// <summary>
            /// Word address of the marker word that ReadMagicNumber reads and WriteMagicNumber
            /// writes.
            /// </summary>
            public static Int16 MagicNumberEEPROMAddress = 8;
            /// <summary>
            /// First of 16 words (addresses 56 to 71) that hold up to 32 ASCII bytes of board
            /// serial, ending just below the calibration area.
            /// </summary>
            public static Int16 BoardSerialNumberEEPROMAddress = 56;
            /// <summary>
            /// Start of the calibration block. This word holds the byte length, the next 8 words
            /// (73 to 80) hold the MD5 hash, and data words start at 81. These fields are public
            /// and writable, so changing one moves the layout for every reader and writer in this
            /// class.
            /// </summary>
            public static Int16 CalibrationDataEEPROMAddress = 72;

            /// <summary>
            /// Every entry point below is in IFCControl.dll. CharSet.Unicode marshals string
            /// arguments as UTF-16, which matches the Marshal.PtrToStringUni calls used on the
            /// IntPtr string results.
            /// </summary>
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CreateCustCmdClass();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern void CallClose(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallControlBuzzer(IntPtr pCustCmdObject, double Seconds); // void ControlBuzzer(double seconds);

            /// <summary>
            /// PressureStatus is passed by reference; ControlValve hands in a local whose value it
            /// never reads back.
            /// </summary>
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallControlValve(IntPtr pCustCmdObject, string NameOfValve, bool operation, ref Int16 PressureStatus); // void ControlValve(String^ NameOfValve, IFCValveOperation operation);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallChipExist(IntPtr pCustCmdObject); // IFCPlateStates ChipExist();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCleaningPlateExist(IntPtr pCustCmdObject); // IFCPlateStates CleaningPlateExist();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallChipOrientation(IntPtr pCustCmdObject); // IFCChipOrientationState ChipOrientation();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern void DisposeCustCmdClass(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallInit(IntPtr pCustCmdObject, string iniFile); // void Init(String^ NameOfCfgFile);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallInitSimple(IntPtr pCustCmdObject); // void InitSimple();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallInitControl(IntPtr pCustCmdObject, double slope, double offset); // void FinishInit(double slope, double offset);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetLed(IntPtr pCustCmdObject, bool stat); // void SetLed(IFCLEDOperation state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallWriteEProm(IntPtr pCustCmdObject, short add, ref ushort dat);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallReadEProm(IntPtr pCustCmdObject, short add, ref ushort dat);

            /// <summary>
            /// Fills the caller's array; GetFirmwareVersion supplies three elements.
            /// </summary>
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetFirmWireVersion(IntPtr pCustCmdObject, ushort[] Version); // String^ GetFirmwareVersion();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetTrayPosition(IntPtr pCustCmdObject); // IFCShuttleStatus GetShuttlePosition();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetZPosition(IntPtr pCustCmdObject); // IFCZStates GetZPosition();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetActuatorPosition(IntPtr pCustCmdObject, Int16 Type); // IFCActuatorStates GetActuatorPosition(Int16 ActuatorID);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetLCDBrightness(IntPtr pCustCmdObject, short brightness); // void SetLCDBrightness(short brightness);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetBarcode(IntPtr pCustCmdObject); // String^ GetBarcode();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetMaxPumpOnPeriod(IntPtr pCustCmdObject, int seconds); //void SetMaxPumpOnPeriod(int seconds);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetModel(IntPtr pCustCmdObject); // String^ GetModel();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetValveState(IntPtr pCustCmdObject, string NameOfValue); // IFCValveStates GetValveState(String^ NameOfValve);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallReadTemperature(IntPtr pCustCmdObject, string ControlName, ref double dTemperature); // double ReadTemperature(String^ NameOfSensor);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetPressure(IntPtr pCustCmdObject, string ValveName, double dPress, ref Int16 PressureStatus); //void SetPressure(String^ ValveName, double dPress);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetERegulatorPressure(IntPtr pCustCmdObject, string RegulatorName, double dPress); //void SetERegulatorPressure(String^ RegulatorName, double dPress);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetERegulatorVoltage(IntPtr pCustCmdObject, string RegulatorName, double voltage); //void SetERegulatorVoltage(String^ RegulatorName, double voltage);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallMoveShuttle(IntPtr pCustCmdObject, bool dir); // void MoveShuttle(IFCShuttleMotion direction);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallMoveZ(IntPtr pCustCmdObject, bool dir); //true = up, false = down // void MoveZWithChipOrientation(IFCZMotion direction);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallMoveZWOOrientation(IntPtr pCustCmdObject, bool dir); //true = up, false = down // void MoveZ(IFCZMotion direction);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallReadPressure(IntPtr pCustCmdObject, string PressSnsName, ref double dPressure); // double ReadPressure(String^ PressureSensorName);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallMoveZOnly(IntPtr pCustCmdObject, bool dir); //true = up, false = down // int MoveZOnly(IFCZMotion direction);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetLCDBrightness(IntPtr pCustCmdObject, ref UInt16 brightness); // UInt16 GetLCDBrightness();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallDownloadFwmSPI(IntPtr pCustCmdObject, string FmwFileName); // void DownloadFirmware(String^ NameOfFirmwireFile);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallDownloadFwmPercentage(IntPtr pCustCmdObject, ref UInt16 percentage); // UInt16 GetFirmwareDownloadingPercentage();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallIsBarcodeEngineInstalled(IntPtr pCustCmdObject); // IFCInstallState IsBarcodeScannerInstalled();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallIsBarcodeEnabled(IntPtr pCustCmdObject); // IFCEnableState IsBarcodeScanEnabled();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallEnableBarcode(IntPtr pCustCmdObject, int State); // void EnableBarcodeScan(IFCEnableState state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetAlarmSetting(IntPtr pCustCmdObject); //IFCEnableState GetAlarm();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSetAlarmSetting(IntPtr pCustCmdObject, int State); // void SetAlarm(IFCEnableState state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetAutoScriptRestriction(IntPtr pCustCmdObject); //IFCEnableState GetAutoScriptRestriction();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSetAutoScriptRestriction(IntPtr pCustCmdObject, int State); // void SetAutoScriptRestriction(IFCEnableState state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetConsoleLog(IntPtr pCustCmdObject); //IFCEnableState GetConsoleLog();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSetConsoleLog(IntPtr pCustCmdObject, int State); // void SetConsoleLog(IFCEnableState state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CallGetSerialNo(IntPtr pCustCmdObject); // String^ GetSerialNumber();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CallGetPCBASerialNo(IntPtr pCustCmdObject); // String^ GetPCBASerial();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CallGetDateOfManufacture(IntPtr pCustCmdObject); // String^ GetDateOfManufacture();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CallGetChipSupportTable(IntPtr pCustCmdObject); //String^ GetChipSupportTable();

            /// <summary>
            /// Unlike the other imports, this entry point takes no command object handle and
            /// returns no status.
            /// </summary>
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern void CallConsolePrint(string input); // void ConsolePrint(String^ PrintString);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetUseDefaultChipID(IntPtr pCustCmdObject); // IFCEnableState GetUseDefaultChipID();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSetUseDefaultChipID(IntPtr pCustCmdObject, int state); // void SetUseDefaultChipID(IFCEnableState state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetPumpStatus(IntPtr pCustCmdObject); // IFCPumpStates GetPumpStatus();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetHardResetFlag(IntPtr pCustCmdObject); // IFCErrorHardResetState GetHardResetFlag();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetControlName(IntPtr pCustCmdObject, int Type, int ControlId); // String^ GetDeviceNameFromID(IFCDeviceType DevType, int DevID);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetDeviceControlID(IntPtr pCustCmdObject, int Type, string deviceName); // int GetDeviceControlID(IFCDeviceType DevType, String^ name);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetValveNumber(IntPtr pCustCmdObject); // UInt16 GetNumberOfValves();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetRegulatorNumber(IntPtr pCustCmdObject); // UInt16 GetNumberOfRegulators();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetPressureSensorNumber(IntPtr pCustCmdObject); // UInt16 GetNumberOfPressureSensors();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetPressureSensorMaxID(IntPtr pCustCmdObject); // UInt16 GetMaxIDPressureSensors();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetValveType(IntPtr pCustCmdObject, string NameOfValve); // String^ GetVavleType(String^ NameOfValve);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetValveParent(IntPtr pCustCmdObject, string NameOfValve); // String^ GetVavleParent(String^ NameOfValve);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetValvePressureSensor(IntPtr pCustCmdObject, string NameOfValve); // String^ GetVavlePressureSensor(String^ NameOfValve);

            /// <summary>
            /// Receives two 16-bit words, which GetValveStateAll joins into one 32-bit mask.
            /// </summary>
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetValveStateAll(IntPtr pCustCmdObject, UInt16[] sts); // unsigned int GetValveStateAll();

            /// <summary>
            /// Receives one 16-bit word, which GetAllPositionSensors returns unchanged.
            /// </summary>
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetAllPositions(IntPtr pCustCmdObject, UInt16[] sts); // unsigned short GetAllPositionSensors();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSwitchBarPower(IntPtr pCustCmdObject, bool state); // void SwitchBarcodeScanner(IFCBarcodeScannerOperation operation);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CallPerformReadingBarcode(IntPtr pCustCmdObject); // String^ ReadBarcode();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallHardReset(IntPtr pCustCmdObject); // void HardReset();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSoftReset(IntPtr pCustCmdObject); // void SoftReset();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallSetAutoPump(IntPtr pCustCmdObject, bool state); // void SetAutoPump(IFCEnableState state);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            public static extern int CallGetAutoPump(IntPtr pCustCmdObject); // IFCEnableState GetAutoPump();

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallControlPump(IntPtr pCustCmdObject, bool state); // void ControlPump(IFCPumpStates operation);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallDoCalibration(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCalibGetADCValue(IntPtr pCustCmdObject, bool isHigh, bool NoSensor);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCalibSetReadingValue(IntPtr pCustCmdObject, double readings, bool isHigh, bool NoSensor);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCalibUpdateEPROM(IntPtr pCustCmdObject, bool isOnLineMode, bool NoSensor);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCalibUpdateFile(IntPtr pCustCmdObject, bool isOnLineMode, bool NoSensor);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCalibCompute(IntPtr pCustCmdObject, bool isOnLineMode, bool NoSensor);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallCalibReset(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr CallGetCalResultText(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallReadADCDeviceVoltage(IntPtr pCustCmdObject,int DevType, String DeviceName, ref double dVoltage);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetERegulatorReading(IntPtr pCustCmdObject, bool isHigh, double Reading);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallUpdateERegulatorCalResult(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallSetTargetERegulatorReading(IntPtr pCustCmdObject,  string TargetRegluatorName, bool isHigh, double Reading);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallUpdateTargetERegulatorCalResult(IntPtr pCustCmdObject, string TargetRegluatorName);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetCalibrationPressureLimits(IntPtr pCustCmdObject, bool isHigh, ref double Reading); // double GetCalibrationPressureLimits(bool isHigh);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetCompressionPressureSetting(IntPtr pCustCmdObject, ref double Reading);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetPressureSensorAccuracy(IntPtr pCustCmdObject, ref double Reading);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetPressureSensorVariation(IntPtr pCustCmdObject, ref double Reading);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetLeakThreshold(IntPtr pCustCmdObject, string ZoneName, ref double dPresssThresh);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallStoreCurrentStatus(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallRetrievePressure(IntPtr pCustCmdObject, string NameOfValve, ref double dPressure);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallRetrieveValveStatus(IntPtr pCustCmdObject, string NameOfValue);
            
            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallGetPressureSensorIcon(IntPtr pCustCmdObject);

            [DllImport("IFCControl.dll", CharSet = CharSet.Unicode)]
            private static extern int CallWaitAPI(IntPtr pCustCmdObject, short timesec);

            /// <summary>
            /// Double-checked creation. The unlocked null test avoids taking the lock on every
            /// call, and the second test inside the lock stops two threads that both saw null from
            /// each creating a native object.
            /// </summary>
            public static CIFCControl GetSingleton()
			{
				if(instance == null)
				{
					lock(syncLock)
					{
						if(instance == null)
						{
							instance = new CIFCControl();
						}
					}
				}
				return (CIFCControl)instance;
			}

			/// <summary>
			/// Drops the instance, so the next GetSingleton creates a new one. Its native handle is
			/// disposed here and its finalizer suppressed, because the finalizer would dispose the
			/// static handle that the next instance holds.
			/// </summary>
			public static void ReleaseSingleton()
			{
				lock(syncLock)
				{
					if (instance != null)
					{
						DisposeCustCmdClass(m_pNativeCtrl);
						GC.SuppressFinalize(instance);
					}
					instance = null;
				}
			}
		

			/// <summary>
			/// Private, so instances come only from GetSingleton. Creating the native object here
			/// replaces the shared handle and resets the init flag, so each fresh instance needs
			/// Init or InitSimple again before FinishInit has any effect.
			/// </summary>
			private CIFCControl()
			{
				m_pNativeCtrl = CreateCustCmdClass();
				m_InitFlag = false;
			}
			
			/// <summary>
			/// The finalizer disposes the static native handle; a released instance has no
			/// finalizer left to run. Close only calls CallClose and does not dispose the handle.
			/// </summary>
			~CIFCControl()
			{
				DisposeCustCmdClass(m_pNativeCtrl);
			}

			/// <summary>
			/// Runs the native Init with the configuration file once; later calls do nothing until
			/// Close clears the flag. A negative status throws before the flag is set, so a retry
			/// calls the native Init again.
			/// </summary>
			public void Init(String NameOfCfgFile)
			{
				int unmanagedRetVal = 0;
				lock(syncLock)
				{
					if (m_InitFlag != true)
					{
						unmanagedRetVal = CallInit(m_pNativeCtrl,NameOfCfgFile);
						if(unmanagedRetVal < 0)
						{	
							throw new IFCExceptions(unmanagedRetVal.ToString());
						}	
						m_InitFlag = true;
					}
				}
			}

			/// <summary>
			/// Sends slope and offset to the native side only after Init or InitSimple has
			/// succeeded. Before that, the call returns without doing anything and without
			/// throwing.
			/// </summary>
			public void FinishInit(double slope, double offset)
			{
				int unmanagedRetVal = 0;
				lock(syncLock)
				{
					if (m_InitFlag == true)
					{
                        unmanagedRetVal = CallInitControl(m_pNativeCtrl, slope, offset);
						if(unmanagedRetVal < 0)
						{	
							throw new IFCExceptions(unmanagedRetVal.ToString());
						}	
					}
				}
			}
			
			/// <summary>
			/// Shares the init flag with Init, so whichever of the two succeeds first makes the
			/// other do nothing until Close.
			/// </summary>
			public void InitSimple()
			{
				int unmanagedRetVal = 0;
				lock(syncLock)
				{
					if (m_InitFlag != true)
					{
						unmanagedRetVal = CallInitSimple(m_pNativeCtrl);
						if(unmanagedRetVal < 0)
						{	
							throw new IFCExceptions(unmanagedRetVal.ToString());
						}	
						m_InitFlag = true;
					}
				}
			}

			/// <summary>
			/// Only IFCLEDOperation.On maps to true; every other value switches the LED off.
			/// </summary>
			public void SetLed(IFCLEDOperation state)
			{
				int unmanagedRetVal = 0;
				bool tempState;
				if (state == IFCLEDOperation.On)
					tempState = true;
				else
					tempState = false;
				unmanagedRetVal = CallSetLed(m_pNativeCtrl, tempState);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}

			/// <summary>
			/// Clears the init flag so Init or InitSimple will call the native side again. The
			/// handle itself is not disposed and stays in use.
			/// </summary>
			public void Close()
			{
				CallClose(m_pNativeCtrl);
				m_InitFlag = false;
			}

			/// <summary>
			/// Writes one 16-bit word at a word address. Every EEPROM helper below goes through
			/// this method and ReadEprom, so a native failure stops a multi-word helper at that
			/// word with IFCExceptions.
			/// </summary>
			public void WriteEprom(Int16 add, ref UInt16 dat)
			{
				int ret = CallWriteEProm(m_pNativeCtrl, add, ref dat);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

            /// <summary>
            /// Stores a buffer of at most 400 bytes in the calibration block as big-endian words
            /// (first byte in the high half), then its length, then its MD5 hash. Example with 5
            /// bytes: words 81, 82 and 83 hold bytes 0-1, 2-3 and byte 4 with a zero low half. The
            /// value 5 goes to address 72, and the 16 hash bytes fill 73 to 80. An empty buffer
            /// writes no data words, only length 0 and the hash of no bytes.
            /// </summary>
            public void SaveStreamToEEPROM(byte[] dataBuffer)
            {
                int size = dataBuffer.Length;
                if (size > 400) throw new ArgumentOutOfRangeException("Stream Size");
                // Four spare zero bytes let the pair loop read pos + 1 past the end when the size
                // is odd.
                byte[] tempBuffer = new byte[size + 4];
                for (int i = 0; i < size; ++i)
                    tempBuffer[i] = dataBuffer[i];
                for (int i = size; i < size + 4; ++i)
                    tempBuffer[i] = 0;
                int pos = 0;
                // Data starts after the length word and the eight hash words: 72 + 1 + 8 = 81.
                Int16 dataAdd = (Int16)(CalibrationDataEEPROMAddress + 9);
                UInt16 eepromData = 0;
                while (pos < size)
                {
                    eepromData = (UInt16)(tempBuffer[pos] * 256 + tempBuffer[pos + 1]);
                    WriteEprom(dataAdd++, ref eepromData);
                    pos += 2;
                }
                // The length and the hash are written only after all data words.
                eepromData = (UInt16)size;
                WriteEprom(CalibrationDataEEPROMAddress, ref eepromData);
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                // The hash covers only the caller's bytes, not the zero padding, so it matches the
                // bytes that LoadStreamFromEEPROM later copies out.
                byte[] Md5Data = md5.ComputeHash(tempBuffer, 0, size);
                // Packs the 16 hash bytes into 8 words, high byte first, at addresses 73 to 80.
                for (int i = 0; i < 16; i += 2)
                {
                    eepromData = (UInt16)(Md5Data[i] * 256 + Md5Data[i + 1]);
                    WriteEprom((Int16)(CalibrationDataEEPROMAddress + 1 + i / 2),ref eepromData);
                }
            }

            /// <summary>
            /// Reads the stored length and hash, rereads the data words, and reports whether a
            /// fresh MD5 of the data equals the stored hash. A bad length or a mismatch returns
            /// false instead of throwing, but EEPROM read failures still throw.
            /// </summary>
            public bool VerifyStreamFromEEPROM()
            {
                // An erased word reading 0xFFFF gives a length of 65535, which the range check
                // below rejects.
                UInt16 eepromData = 0xffff;
                ReadEprom(CalibrationDataEEPROMAddress, ref eepromData);
                int dataLength = eepromData;
                byte[] Md5Data = new byte[16];
                for (int i = 0; i < 16; i += 2)
                {
                    ReadEprom((Int16)(CalibrationDataEEPROMAddress + 1 + i / 2), ref eepromData);
                    Md5Data[i] = (byte)(eepromData >> 8);
                    Md5Data[i + 1] = (byte)(eepromData & 0xff);
                }
                // Lengths above 4000 are refused before any data words are read.
                if (dataLength < 0 || dataLength > 4000) return false;
                byte[] dataBuffer = new byte[dataLength + 4];
                // Reads ceil(length / 2) words. For an odd length, the low half of the last word
                // lands in the padding and stays out of the hash.
                for (int i = 0; i < dataLength; i += 2)
                {
                    ReadEprom((Int16)(CalibrationDataEEPROMAddress + 9 + i / 2), ref eepromData);
                    dataBuffer[i] = (byte)(eepromData >> 8);
                    dataBuffer[i + 1] = (byte)(eepromData & 0xff);
                }
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                byte[] myMd5Data = md5.ComputeHash(dataBuffer, 0, dataLength);
                bool match = true;
                for (int i = 0; i < 16; ++i)
                {
                    if (Md5Data[i] != myMd5Data[i])
                    {
                        match = false;
                        break;
                    }
                }
                return match;
            }


            /// <summary>
            /// Makes the same checks as VerifyStreamFromEEPROM, but failures throw
            /// ApplicationException. The caller's buffer is filled only after the hash matches, so
            /// any failure leaves it untouched. Returns the number of bytes copied; the buffer may
            /// be longer than that.
            /// </summary>
            public int LoadStreamFromEEPROM(byte[] dataBuffer)
            {
                UInt16 eepromData = 0xffff;
                ReadEprom(CalibrationDataEEPROMAddress, ref eepromData);
                int dataLength = eepromData;
                byte[] Md5Data = new byte[16];
                for (int i = 0; i < 16; i += 2)
                {
                    ReadEprom((Int16)(CalibrationDataEEPROMAddress + 1 + i / 2), ref eepromData);
                    Md5Data[i] =  (byte)(eepromData >> 8);
                    Md5Data[i + 1] = (byte)(eepromData & 0xff);
                }
                // The stored length must fit both the 400-byte limit that SaveStreamToEEPROM
                // enforces and the caller's buffer.
                if (dataLength < 0 || dataLength > 400 || dataLength > dataBuffer.Length) throw new ApplicationException("Wrong data length or buffer too small");
                byte[] tempBuffer = new byte[dataLength + 4];
                for (int i = 0; i < dataLength; i += 2)
                {
                    ReadEprom((Int16)(CalibrationDataEEPROMAddress + 9 + i / 2), ref eepromData);
                    tempBuffer[i] = (byte)(eepromData >> 8);
                    tempBuffer[i+1] = (byte)(eepromData & 0xff);
                }
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                byte[] myMd5Data = md5.ComputeHash(tempBuffer, 0, dataLength);
                bool match = true;
                for (int i = 0; i < 16; ++i)
                {
                    if (Md5Data[i] != myMd5Data[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (!match) throw new ApplicationException("Wrong MD5 hash");
                // Copies only dataLength bytes, which drops the padding byte that an odd length
                // reads in.
                for (int i = 0; i < dataLength; ++i)
                    dataBuffer[i] = tempBuffer[i];
                return dataLength;
            }

            /// <summary>
            /// Returns the raw word; comparing it with the value WriteMagicNumber stores is left to
            /// the caller.
            /// </summary>
            public UInt16 ReadMagicNumber()
            {
                UInt16 data = 0;
                ReadEprom(MagicNumberEEPROMAddress, ref data);
                return data;
            }

            /// <summary>
            /// Writes a fixed value at address 8, which ReadMagicNumber later returns.
            /// </summary>
            public void WriteMagicNumber()
            {
                UInt16 data = 0x4731;
                WriteEprom(MagicNumberEEPROMAddress, ref data);
            }

			/// <summary>
			/// Reads one 16-bit word into dat. dat keeps the caller's value unless the native side
			/// writes to it, which is why callers seed it first.
			/// </summary>
			public void ReadEprom(Int16 add, ref UInt16 dat)
			{
				int ret = CallReadEProm(m_pNativeCtrl, add, ref dat);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

            /// <summary>
            /// Reads up to 16 words from address 56, taking the low byte and then the high byte of
            /// each, and stops at the first byte equal to 0 or 255, so an erased EEPROM gives an
            /// empty string. Example: the words 0x4241 and 0x0043 yield 'A', 'B' and 'C', and then
            /// the zero high byte ends the read, giving "ABC".
            /// </summary>
            public string ReadBoardSerialNumber()
            {
                UInt16 data = 0xffff;
                Int16 memPos = 0;
                int outPos = 0;
                byte tempData;
                // 32 bytes is the most that 16 words can hold, so outPos cannot run past this
                // buffer.
                byte[] outBuffer = new byte[32];
                while (memPos < 16)
                {
                    ReadEprom((Int16)(memPos + CIFCControl.BoardSerialNumberEEPROMAddress), ref data);
                    tempData = (byte)(data & 0xff);
                    if (tempData == 0 || tempData == 255)
                        break;
                    outBuffer[outPos++] = tempData;
                    tempData = (byte)(data >> 8);
                    if (tempData == 0 || tempData == 255)
                        break;
                    outBuffer[outPos++] = tempData;
                    ++memPos;
                }
                return Encoding.ASCII.GetString(outBuffer, 0, outPos);
            }
            
            /// <summary>
            /// Packs the ASCII bytes two per word, first byte in the low half to match
            /// ReadBoardSerialNumber. It then reads the serial back and throws IFCExceptions if the
            /// text differs. Encoding.ASCII turns non-ASCII characters into '?', so a serial
            /// containing them fails that comparison.
            /// </summary>
            public void WriteBoardSerialNumber(String serialNumber)
            {
                if (Encoding.ASCII.GetByteCount(serialNumber) > 32) throw new ArgumentOutOfRangeException("Serial Number","Must be less than 32 ascii characters");
                byte[] dataBuffer = Encoding.ASCII.GetBytes(serialNumber);
                UInt16 data = 0xffff;
                Int16 memPos = 0;
                int bufPos = 0;
                byte tempByte1, tempByte2;
                // Termination: an odd length leaves the last byte alone in a word whose high half
                // is 0. An even length under 32, including an empty string, is followed by a zero
                // word. Exactly 32 bytes fill all 16 words with no terminator, and the reader's
                // 16-word limit ends the string instead.
                while (memPos < 16)
                {
                    if (bufPos < dataBuffer.Length)
                    {
                        tempByte1 = dataBuffer[bufPos++];
                        if (bufPos < dataBuffer.Length)
                        {
                            tempByte2 = dataBuffer[bufPos];
                            data = (UInt16)(tempByte2 * 256 + tempByte1);
                            WriteEprom((Int16)(memPos + CIFCControl.BoardSerialNumberEEPROMAddress), ref data);
                            ++bufPos;
                            ++memPos;
                            continue;
                        }
                        else
                        {
                            data = tempByte1;
                            WriteEprom((Int16)(memPos + CIFCControl.BoardSerialNumberEEPROMAddress), ref data);
                            break;
                        }
                    }
                    else 
                    {
                        data = 0;
                        WriteEprom((Int16)(memPos + CIFCControl.BoardSerialNumberEEPROMAddress), ref data);
                        break;
                    }
                }
                // Words beyond the terminator keep their old contents, but the reader stops at the
                // terminator, so they do not affect this comparison.
                string newSerial = ReadBoardSerialNumber();
                if (newSerial != serialNumber)
                    throw new IFCExceptions("Unable to write serial number - write and read operations do not match");
            }

			public void ControlBuzzer(double seconds)
			{
				int ret = CallControlBuzzer(m_pNativeCtrl,seconds);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

			/// <summary>
			/// Joins the three words from the native call with dashes, so {1, 2, 3} gives "1-2-3".
			/// </summary>
			public string GetFirmwareVersion()
			{
				int ret;
				string Version = "";
				UInt16[] sts = new UInt16[3];
				ret = CallGetFirmWireVersion(m_pNativeCtrl,sts);
                if(ret<0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				Version += sts[0] + "-" + sts[1] + "-" + sts[2];
				return Version;
			}

            /// <summary>
            /// The status the native call writes into dummy is discarded; only the return code
            /// decides whether to throw.
            /// </summary>
            public void SetPressure(string ValveName, double dPress)
			{
				int ret;
                Int16 dummy = 0;
                ret = CallSetPressure(m_pNativeCtrl, ValveName, dPress,ref dummy);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

            /// <summary>
            /// The regulator is selected by name and the pressure passes through unchanged; only a
            /// negative status throws.
            /// </summary>
            public void SetERegulatorPressure(string RegulatorName, double dPress)
			{
				int ret;
				ret = CallSetERegulatorPressure(m_pNativeCtrl, RegulatorName, dPress);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

            /// <summary>
            /// Same pattern as SetERegulatorPressure, but it sends a voltage to the named
            /// regulator.
            /// </summary>
            public void SetERegulatorVoltage(string RegulatorName, double voltage)
			{
				int ret;
				ret = CallSetERegulatorVoltage(m_pNativeCtrl, RegulatorName, voltage);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}


			/// <summary>
			/// The native side writes the reading through the ref argument. The return value is
			/// only a status, and a negative one throws.
			/// </summary>
			public double ReadPressure(string PressSnsName)
			{	
				double ret = 0;
				int unmanagedRetVal;
				unmanagedRetVal = CallReadPressure(m_pNativeCtrl, PressSnsName, ref ret);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
				return ret;
			}

            /// <summary>
            /// isHigh is passed straight to the native side, which returns the selected limit
            /// through the ref argument.
            /// </summary>
            public double GetCalibrationPressureLimits(bool isHigh)
			{	
				double ret = 0;
				int unmanagedRetVal;
				unmanagedRetVal = CallGetCalibrationPressureLimits(m_pNativeCtrl, isHigh, ref ret);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
				return ret;
			}

			/// <summary>
			/// Zero throws as well as negative values, so only a positive native value is cast to
			/// IFCShuttleStatus. Most of the state getters below follow the same rule.
			/// </summary>
			public IFCShuttleStatus GetTrayPosition()
			{
				int ret = CallGetTrayPosition(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCShuttleStatus)ret;
			}

            public IFCZStates GetZPosition()
			{
				int ret = CallGetZPosition(m_pNativeCtrl);
				if (ret <= 0)
				{
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCZStates)ret;
			}

            public IFCActuatorStates GetActuatorPosition(Int16 ActuatorID)
			{
				int ret = CallGetActuatorPosition(m_pNativeCtrl,ActuatorID);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCActuatorStates)ret;
			}

			
			public IFCPlateStates ChipExist()
			{
				int ret = CallChipExist(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCPlateStates)ret;
			}
			
			public IFCPlateStates CleaningPlateExist()
			{
				int ret = CallCleaningPlateExist(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCPlateStates)ret;
			}
						
			public IFCChipOrientationState ChipOrientation()
			{
				int ret = CallChipOrientation(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCChipOrientationState)ret;
			}

			/// <summary>
			/// Zero counts as failure here too, unlike most setters in this class, which reject
			/// only negative statuses.
			/// </summary>
			public void SetLCDBrightness(short brightness)
			{
				int ret = CallSetLCDBrightness(m_pNativeCtrl,brightness);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

			/// <summary>
			/// The brightness comes back through the ref argument, and a status of zero or less
			/// throws.
			/// </summary>
			public UInt16 GetLCDBrightness()
			{
				UInt16 Level = 0;
				int ret = CallGetLCDBrightness(m_pNativeCtrl,ref Level);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return Level;
			}

            /// <summary>
            /// Unlike most state getters here, zero is accepted and cast to IFCValveStates; only
            /// negative values throw.
            /// </summary>
            public IFCValveStates GetValveState(string NameOfValve)
			{
				int ret = CallGetValveState(m_pNativeCtrl,NameOfValve);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

				return (IFCValveStates)ret;
			}

			/// <summary>
			/// Word 1 becomes the high 16 bits and word 0 the low 16. For example, sts = {0x0005,
			/// 0x0001} gives 0x00010005.
			/// </summary>
			public UInt32 GetValveStateAll()
			{
				UInt32 ret = 0;
				UInt16[] sts = new UInt16[2];
				int unmanagedRetVal = CallGetValveStateAll(m_pNativeCtrl, sts);

				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
				ret = ((UInt32)sts[1] << 16) + sts[0];
				return ret;
			}

            public UInt16 GetAllPositionSensors()
			{
				UInt16 ret = 0;
				UInt16[] sts = new UInt16[1];
				int unmanagedRetVal = CallGetAllPositions(m_pNativeCtrl, sts);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
				ret = sts[0];
				return ret;
			}

			public void SetMaxPumpOnPeriod(int seconds)
			{
				CallSetMaxPumpOnPeriod(m_pNativeCtrl,seconds);
			}
			
            /// <summary>
            /// Only IFCValveOperation.On sends true; any other value sends false. The pressure
            /// status written into dummy is not used.
            /// </summary>
            public void ControlValve(string NameOfValve, IFCValveOperation operation)
			{
				int unmanagedRetVal;
                Int16 dummy = 0;
					
				bool tempOperationState;
				if (operation == IFCValveOperation.On)
					tempOperationState = true;
				else
					tempOperationState = false;

				unmanagedRetVal = CallControlValve(m_pNativeCtrl,NameOfValve, tempOperationState, ref dummy);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}

			/// <summary>
			/// The temperature comes back through the ref argument for the named sensor, and a
			/// negative status throws.
			/// </summary>
			public double ReadTemperature(string NameOfSensor)
			{
				double ret = 0;
				int unmanagedRetVal;
				unmanagedRetVal = CallReadTemperature(m_pNativeCtrl, NameOfSensor, ref ret);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			
				return ret;
			}

            /// <summary>
            /// IFCShuttleMotion.In sends false and every other value sends true, the opposite of
            /// the Z moves, where Up sends true.
            /// </summary>
            public void MoveShuttle(IFCShuttleMotion direction)
			{
				int unmanagedRetVal;
				bool state;
				if (direction == IFCShuttleMotion.In)
			   	   state = false;
				else
				   state = true;
				unmanagedRetVal = CallMoveShuttle(m_pNativeCtrl, state);

				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}
				
            /// <summary>
            /// Calls the native move that does not take chip orientation into account;
            /// MoveZWithChipOrientation calls CallMoveZ instead. Up sends true and any other
            /// direction sends false.
            /// </summary>
            public void MoveZ(IFCZMotion direction)
			{
				int unmanagedRetVal;
				bool state;
				if (direction == IFCZMotion.Up)
					state = true;
				else
					state = false;
                unmanagedRetVal = CallMoveZWOOrientation(m_pNativeCtrl, state);

				if (unmanagedRetVal < 0)
				{
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}

			/// <summary>
			/// Uses CallMoveZ, the import whose trailing comment names the orientation-aware move.
			/// </summary>
			public void MoveZWithChipOrientation(IFCZMotion direction)
			{
				int unmanagedRetVal;
				bool state;
				if (direction == IFCZMotion.Up)
					state = true;
				else
					state = false;
				unmanagedRetVal = CallMoveZ(m_pNativeCtrl, state);

				if (unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}

			/// <summary>
			/// Passes the non-negative native status back to the caller instead of discarding it.
			/// </summary>
			public int MoveZOnly(IFCZMotion direction)
			{
				int unmanagedRetVal;
				bool state;
				if (direction == IFCZMotion.Up)
					state = true;
				else
					state = false;
				unmanagedRetVal = CallMoveZOnly(m_pNativeCtrl, state);

				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	

				return unmanagedRetVal;
			}

			/// <summary>
			/// No status check. The native string is copied into a managed string, and
			/// Marshal.PtrToStringUni returns null for a zero pointer. The other string getters
			/// below work the same way.
			/// </summary>
			public String GetBarcode()
            {
                string strBarcode;
                IntPtr Barcode = CallGetBarcode(m_pNativeCtrl);
                strBarcode = Marshal.PtrToStringUni(Barcode);
                return strBarcode;  
            }
			
			/// <summary>
			/// A negative value throws; a non-negative one is cast to UInt16. The three count
			/// methods below follow the same pattern.
			/// </summary>
			public UInt16 GetNumberOfPressureSensors()
			{
				int ret = CallGetPressureSensorNumber(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (UInt16)ret;
			}

			public UInt16 GetMaxIDPressureSensors()
			{
				int ret = CallGetPressureSensorMaxID(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (UInt16)ret;
			}

			public UInt16 GetNumberOfValves()
			{
				int ret = CallGetValveNumber(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (UInt16)ret;
			}
			
			public UInt16 GetNumberOfRegulators()
			{
				int ret = CallGetRegulatorNumber(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (UInt16)ret;
			}
			
            /// <summary>
            /// DevType is sent as its integer value. A non-negative result is the control ID for
            /// that type and name, and a negative one throws.
            /// </summary>
            public int GetDeviceControlID(IFCDeviceType DevType, String name)
			{
				int ret = CallGetDeviceControlID(m_pNativeCtrl, (int)DevType, name);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return ret;
			}

			/// <summary>
			/// Maps an ID back to a name with no status check; a zero pointer yields null.
			/// </summary>
			public String GetDeviceNameFromID(IFCDeviceType DevType, int DevID)
			{
				String ret1;
				IntPtr ret = CallGetControlName(m_pNativeCtrl, (int)DevType,DevID );
				ret1 = Marshal.PtrToStringUni(ret);
				return ret1;
				
			}
			
            /// <summary>
            /// Passes the file name to the native download. Only a negative status throws, and
            /// progress is read separately through GetFirmwareDownloadingPercentage.
            /// </summary>
            public void DownloadFirmware(string NameOfFirmwireFile)
			{
				int ret =  CallDownloadFwmSPI(m_pNativeCtrl, NameOfFirmwireFile);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

			/// <summary>
			/// The percentage comes back through the ref argument. A negative status throws, and
			/// zero is accepted as a result.
			/// </summary>
			public UInt16 GetFirmwareDownloadingPercentage()
			{
				int ret;
				UInt16 Percent = 0;
				ret = CallDownloadFwmPercentage(m_pNativeCtrl, ref Percent);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return Percent;
			}

            public IFCInstallState IsBarcodeScannerInstalled()
			{
				int ret = CallIsBarcodeEngineInstalled(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCInstallState)ret;
			}

            public IFCEnableState IsBarcodeScanEnabled()
			{
				int ret = CallIsBarcodeEnabled(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCEnableState)ret;
			}

            /// <summary>
            /// Enabled maps to 1 and anything else to 0. The status must be positive, so a zero
            /// status throws as well.
            /// </summary>
            public void EnableBarcodeScan(IFCEnableState state)
			{
				int ret;
				int state1;
                if (state == IFCEnableState.Enabled)
					state1 = 1;
				else
					state1 = 0;
				ret = CallEnableBarcode(m_pNativeCtrl,state1);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}
			
            /// <summary>
            /// The sign rule is reversed here: a positive result throws, zero means no hard reset
            /// occurred, and any negative value means one was done.
            /// </summary>
            public IFCErrorHardResetState GetHardResetFlag()
			{
				int ret = CallGetHardResetFlag(m_pNativeCtrl);
				if(ret > 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				IFCErrorHardResetState ret1;

				if (ret == 0)
					ret1 = IFCErrorHardResetState.NoHardReset; 
				else
					ret1 = IFCErrorHardResetState.HardResetDone; 
				
				return ret1;
			}

            /// <summary>
            /// Makes the same native call as GetHardResetFlag, but returns the non-positive value
            /// as an IFCErrorCodes value instead of reducing it to two states.
            /// </summary>
            public IFCErrorCodes GetHardResetError()
			{
				int ret = CallGetHardResetFlag(m_pNativeCtrl);
				if(ret > 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

				return (IFCErrorCodes)ret; 
			}
			
			public String GetModel()
			{
				String ret;
				IntPtr ret1 = CallGetModel(m_pNativeCtrl);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}

            public String GetSerialNumber()
			{
				String ret;
				IntPtr ret1 = CallGetSerialNo(m_pNativeCtrl);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}
			
			public String GetPCBASerial()
			{
				String ret;
				IntPtr ret1 = CallGetPCBASerialNo(m_pNativeCtrl);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}
			
			public String GetDateOfManufacture()
			{
				String ret;
				IntPtr ret1 = CallGetDateOfManufacture(m_pNativeCtrl);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}

			public String GetChipSupportTable()
			{
				String ret;
				IntPtr ret1 = CallGetChipSupportTable(m_pNativeCtrl);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}
			
			/// <summary>
			/// Zero and negative results throw, and a positive result is cast to IFCEnableState.
			/// The getters for script restriction, console log and default chip ID do the same.
			/// </summary>
			public IFCEnableState GetAlarm()
			{
				int ret = CallGetAlarmSetting(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}
				return (IFCEnableState)ret;
			}

			/// <summary>
			/// Enabled sends 1 and every other value 0, and only a negative status throws. The next
			/// three setters use the same mapping.
			/// </summary>
			public void SetAlarm(IFCEnableState state)
			{
				int ret, state1;
				if (state == IFCEnableState.Enabled)
					state1 = 1;
				else
					state1 = 0;
				ret = CallSetAlarmSetting(m_pNativeCtrl, state1);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}	

            public IFCEnableState GetAutoScriptRestriction()
			{
				int ret = CallGetAutoScriptRestriction(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}
				return (IFCEnableState)ret;
			}

            public void SetAutoScriptRestriction(IFCEnableState state)
			{
				int ret, state1;
				if (state == IFCEnableState.Enabled)
					state1 = 1;
				else
					state1 = 0;
				ret = CallSetAutoScriptRestriction(m_pNativeCtrl, state1);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}
			
			public IFCEnableState GetConsoleLog()
			{
				int ret = CallGetConsoleLog(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}
				return (IFCEnableState)ret;
			}

			public void SetConsoleLog(IFCEnableState state)
			{
				int ret, state1;
				if (state == IFCEnableState.Enabled)
					state1 = 1;
				else
					state1 = 0;
				ret = CallSetConsoleLog(m_pNativeCtrl, state1);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

			public IFCEnableState GetUseDefaultChipID()
			{
				int ret = CallGetUseDefaultChipID(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}
				return (IFCEnableState)ret;
			}

			public void SetUseDefaultChipID(IFCEnableState state)
			{
				int ret, state1;
				if (state == IFCEnableState.Enabled)
					state1 = 1;
				else
					state1 = 0;
				ret = CallSetUseDefaultChipID(m_pNativeCtrl, state1);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}	

			/// <summary>
			/// Passes the text straight to the native print function with no handle and no status
			/// to check.
			/// </summary>
			public void ConsolePrint(String PrintString)
			{
                CallConsolePrint(PrintString);
			}	
			
			/// <summary>
			/// A zero or negative result throws, and a positive one is cast to IFCPumpStates.
			/// </summary>
			public IFCPumpStates GetPumpStatus()
			{
				int ret = CallGetPumpStatus(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}

				return (IFCPumpStates)ret;
			}
			
			public String GetVavleType(String NameOfValve)
			{
				String ret;
				IntPtr ret1 = CallGetValveType(m_pNativeCtrl,NameOfValve);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}

            public String GetVavleParent(String NameOfValve)
			{
				String ret;
				IntPtr ret1 = CallGetValveParent(m_pNativeCtrl, NameOfValve);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}
			
            public String GetVavlePressureSensor(String NameOfValve)
			{
				String ret;
				IntPtr ret1 = CallGetValvePressureSensor(m_pNativeCtrl, NameOfValve);
				ret = Marshal.PtrToStringUni(ret1);
				return ret;
			}
			

            /// <summary>
            /// On sends true to power the scanner, and any other operation sends false.
            /// </summary>
            public void SwitchBarcodeScanner(IFCBarcodeScannerOperation operation)
			{
				int unmanagedRetVal;
				bool tempOperationState;
				if (operation == IFCBarcodeScannerOperation.On)
					tempOperationState = true;
				else
					tempOperationState = false;
				unmanagedRetVal = CallSwitchBarPower(m_pNativeCtrl, tempOperationState);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}
		
            /// <summary>
            /// Returns what the native read produced without a status check; a zero pointer yields
            /// null.
            /// </summary>
            public string ReadBarcode()
            {
                string strBarcode;
                IntPtr Barcode = CallPerformReadingBarcode(m_pNativeCtrl);
                strBarcode = Marshal.PtrToStringUni(Barcode);
                return strBarcode;
            }

            /// <summary>
            /// Only a negative status throws. SoftReset below follows the same pattern with its own
            /// entry point.
            /// </summary>
            public void HardReset()
			{
				int ret = CallHardReset(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

			}

            public void SoftReset()
			{
				int ret = CallSoftReset(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

			}
			
            /// <summary>
            /// Unlike the other Enabled/Disabled setters, this one passes a bool rather than 1 or
            /// 0.
            /// </summary>
            public void SetAutoPump(IFCEnableState state)
			{
				int ret;
				bool state1;

				if (state == IFCEnableState.Enabled)
					state1 = true;
				else
					state1 = false;
				ret = CallSetAutoPump(m_pNativeCtrl,state1);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

            /// <summary>
            /// A zero or negative result throws, even though SetAutoPump sends a bool.
            /// </summary>
            public IFCEnableState GetAutoPump()
			{
				int ret = CallGetAutoPump(m_pNativeCtrl);
				if(ret <= 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
				return (IFCEnableState)ret;
			}

            /// <summary>
            /// Only IFCPumpStates.On turns the pump on; every other state sends false.
            /// </summary>
            public void ControlPump(IFCPumpStates operation)
			{
				int ret;
				bool state;

				if (operation == IFCPumpStates.On)
					state = true;
				else
					state = false;
				ret = CallControlPump(m_pNativeCtrl,state);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

			}

            /// <summary>
            /// A non-negative result is returned as the value read, and a negative one throws.
            /// isHigh and NoSensor pass through unchanged.
            /// </summary>
            public int CalibGetADCValue(bool isHigh, bool NoSensor)
			{
                int ret = CallCalibGetADCValue(m_pNativeCtrl, isHigh, NoSensor);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
                return ret;
			}

            /// <summary>
            /// Sends a reading for the high or low point as chosen by isHigh. Only a negative
            /// status throws.
            /// </summary>
            public void CalibSetReadingValue(double readings, bool isHigh, bool NoSensor)
			{
                int ret = CallCalibSetReadingValue(m_pNativeCtrl, readings, isHigh, NoSensor);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

			}

            /// <summary>
            /// The flags pass through unchanged, and only a negative status throws. The two update
            /// methods below take the same pair of flags.
            /// </summary>
            public void CalibCompute(bool isOnLineMode, bool NoSensor)
			{
                int ret = CallCalibCompute(m_pNativeCtrl, isOnLineMode, NoSensor);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	

			}
			
			/// <summary>
			/// The initial empty string is always replaced. A zero pointer from the native side
			/// makes the result null.
			/// </summary>
			public String GetCalResultText()
			{
				IntPtr temp;
                String ret = "";
				temp = CallGetCalResultText(m_pNativeCtrl);
				ret = Marshal.PtrToStringUni(temp);
				return ret;
			}

            public void CalibUpdateFile(bool isOnLineMode, bool NoSensor)
			{
                int ret = CallCalibUpdateFile(m_pNativeCtrl, isOnLineMode, NoSensor);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}


            public void CalibUpdateEPROM(bool isOnLineMode, bool NoSensor)
			{
                int ret = CallCalibUpdateEPROM(m_pNativeCtrl, isOnLineMode, NoSensor);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}

			/// <summary>
			/// Takes no arguments besides the handle, and a negative status throws.
			/// </summary>
			public void CalibReset()
			{
				int ret = CallCalibReset(m_pNativeCtrl);
				if(ret < 0)
				{	
					throw new IFCExceptions(ret.ToString());
				}	
			}
			
			/// <summary>
			/// DevType is sent as its integer value and the voltage comes back through the ref
			/// argument. A negative status throws.
			/// </summary>
			public double ReadADCDeviceVoltage(IFCDeviceType DevType, string DeviceName)
			{
				int unmanagedRetVal;
				double ret = 0;
				unmanagedRetVal = CallReadADCDeviceVoltage(m_pNativeCtrl,(int)DevType, DeviceName, ref ret);
				if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
				return ret;
			}

            /// <summary>
            /// Calls the per-regulator native entry point with the named target; isHigh and the
            /// reading pass through unchanged.
            /// </summary>
            public void SetERegulatorReading(string TargetRegulatorName, bool isHigh, double readings)
			{
				int unmanagedRetVal = CallSetTargetERegulatorReading(m_pNativeCtrl, TargetRegulatorName, isHigh, readings);
				
                if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
			}

            /// <summary>
            /// Calls the per-regulator native update for the named target, and a negative status
            /// throws.
            /// </summary>
            public void UpdateERegulatorCalResult(string TargetRegulatorName)
			{
				int unmanagedRetVal = CallUpdateTargetERegulatorCalResult(m_pNativeCtrl, TargetRegulatorName);
				
                if(unmanagedRetVal < 0)
				{	
					throw new IFCExceptions(unmanagedRetVal.ToString());
				}	
            }
		}
}
