/*
 * Declares enums for the reset state, the device kind and the enabled and installed flags. The
 * two-state flags use 1 and 2 rather than 0 and 1.
 */
namespace BraroNex
{
    public enum IFCErrorHardResetState
    {
        NoHardReset = 0,
        HardResetDone = 1,
    }

    public enum IFCDeviceType
    {
        PressureSensor = 0,
        ERegulator = 1,
        Vavle = 2,
        TemperatureSensor = 3,
        PositionSensor = 4,
        Unknown = 5
    }

    public enum IFCEnableState
    {
        Enabled = 1,
        Disabled = 2
    }

    public enum IFCInstallState
    {
        Installed = 1,
        NotInstalled = 2
    }
}
