/*
 * An asynchronous environment declaring the instrument's operations: boot, self-test, system
 * cleaning and shutdown, tray load, eject, close and lowering, monitor, busy and free states,
 * script loading, RFID writes and chip status reads, and valve, pressure, temperature and
 * regulator access. It also declares timed sleeps and the loading and saving of state and
 * configuration. All but four methods are virtual so subclasses can replace them, and every body
 * here is empty.
 */
using System;
using System.Threading;

using IFCInterface;

using CAppMsg;

using Instru.SFS;

namespace IFCApplication
{
  public class IFCBase : StateMachine.AsynchronousEnvironment
  {
    public void KeepPortPressurized()
    {
    }

    public void GetInstruSerials()
    {
    }

    public void LogChipRunRFID()
    {
    }

    public virtual void UpdateChipStatusFromRFID()
    {
    }

    public virtual void HandleException(string error, Exception ex)
    {
    }

    public virtual void Boot()
    {
    }

    public virtual void FinishSelfTest()
    {
    }

    public virtual void SelfTest()
    {
    }

    public virtual void PrepareSelfTest()
    {
    }

    public virtual void PrepareSystemCleaning()
    {
    }

    public virtual void ForceShutdown()
    {
    }

    public virtual void EjectPaused()
    {
    }

    public virtual void Eject()
    {
    }

    public virtual void LoadPaused()
    {
    }

    public virtual void Load()
    {
    }
    
    public virtual void Close()
    {
    }

    public virtual void LowerTray()
    {
    }
    
    public virtual void Monitor()
    {
    }

    public virtual void Busy()
    {
    }

    public virtual void Free()
    {
    }

    public virtual void LoadScript()
    {
    }

    /// <summary>
    /// The three WriteRFID overloads differ by parameter types. WriteRFID(code, (ushort)5) binds to
    /// this one, while a call with two strings binds to the line-and-column overload, because the
    /// chip-definition overload needs a third int.
    /// </summary>
    public virtual void WriteRFID(string barcode, ushort prefix)
    {
    }

    public virtual void WriteRFID(string barcode, string chipDefinitionBarcodePrefix, int chipID)
    {
    }

    public virtual void WriteRFID(string line, string column)
    {
    }

    public virtual void ReadAllChipStatus()
    {
    }

    /// <summary>
    /// ReadValve through ReadChipRFID each take a power, port or column number and a
    /// StateMachine.TriggerEvent callback. Their bodies are empty, so the callback is never
    /// invoked.
    /// </summary>
    public virtual void ReadValve(int power, StateMachine.TriggerEvent callback)
    {
    }

    public virtual void SetValve(int power, StateMachine.TriggerEvent callback)
    {
    }

    public virtual void ReadPressure(int port, StateMachine.TriggerEvent callback)
    {
    }

    public virtual void SetPressure(int port, StateMachine.TriggerEvent callback)
    {
    }

    public virtual void ReadTemperature(int port, StateMachine.TriggerEvent callback)
    {
    }

    public virtual void SetTemperature(int port, StateMachine.TriggerEvent callback)
    {
    }
    
    public virtual void UpdateRegulatorCalibration(int port, StateMachine.TriggerEvent callback)
    {
    }

    public virtual void SetChipRFID(int column, StateMachine.TriggerEvent callback)
    {
    }
    
    public virtual void ReadChipRFID(int column, StateMachine.TriggerEvent callback)
    {
    }

    /// <summary>
    /// QuickSleep and SubQuickSleep take only milliseconds, matching IFCServerBase's signatures;
    /// Sleep below also takes a callback.
    /// </summary>
    public virtual void QuickSleep(int milliseconds)
    {
    }

    public virtual void SubQuickSleep(int milliseconds)
    {
    }
    
    public virtual void Sleep(int milliseconds, StateMachine.TriggerEvent callback)
    {
    }

    public void OnSleepDone(object sender)
    {
    }
    
    public virtual void PauseSleep()
    {
    }

    public virtual void ResumeSleep()
    {
    }

    /// <summary>
    /// LoadIFCState and SaveIFCState pair with IFCContext's IFCState property, and the
    /// configuration loads and saves below pair with the configuration properties of the same
    /// names.
    /// </summary>
    public virtual void LoadIFCState()
    {
    }

    public virtual void SaveIFCState()
    {
    }
    
    public virtual void ApplySettings()
    {
    }
    
    public virtual void LoadSoftwareConfiguration()
    {
    }

    public virtual void LoadNetworkConfiguration()
    {
    }
    
    public virtual void LoadGroupMembershipConfiguration()
    {
    }
    
    public virtual void SaveSoftwareConfiguration()
    {
    }

    public virtual void SaveNetworkConfiguration()
    {
    }
    
    public virtual void SaveGroupMembershipConfiguration()
    {
    }
    
    public virtual void Exit()
    {
    }
  }
}
