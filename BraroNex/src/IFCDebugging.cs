/*
 * Defines the codes for instrument commands and reported states. Types named Operation or Motion
 * use 0 and 1, while the state and status types start at 1 and use 3 for Undefined where it
 * exists.
 */
namespace BraroNex
{
    public enum IFCLEDOperation
    {
        Off = 0,
        On = 1,
    }

    public enum IFCPumpStates
    {
        On = 1,
        Off = 2,
    }

    public enum IFCValveStates
    {
        On = 1,
        Off = 2
    }

    /// <summary>
    /// Down is 1 here, but IFCZStates has Up as 1 and IFCZMotion has Down as 0, so values cannot be
    /// cast between these types.
    /// </summary>
    public enum IFCActuatorStates
    {
        Down = 1,
        Up = 2,
        Undefined = 3
    }

    public enum IFCZStates
    {
        Up = 1,
        Down = 2,
        Undefined = 3
    }

    public enum IFCBarcodeScannerOperation
    {
        Off = 0,
        On = 1
    }

    public enum IFCShuttleMotion
    {
        In = 0,
        Out = 1
    }

    public enum IFCValveOperation
    {
        Off = 0,
        On = 1
    }

    public enum IFCZMotion
    {
        Down = 0,
        Up = 1
    }

    public enum IFCShuttleStatus
    {
        In = 1,
        Out = 2,
        Undefined = 3
    }

    public enum IFCPlateStates
    {
        Present = 1,
        NoPresent = 2,
        Undefined = 3
    }

    public enum IFCChipOrientationState
    {
        Correct = 1,
        Incorrect = 2,
        Undefined = 3
    }
}
