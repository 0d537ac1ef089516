/*
 * Lists failure codes, each a distinct negative value, grouped into general codes from -1 to -30
 * and movement-blocking causes from -101.
 */
namespace BraroNex
{
    public enum IFCErrorCodes
    {
        InvalidObjectPointer = -1,
        CommunicationError = -2,
        GenericSoftwareError = -3,
        ControlBoardInitFailed = -4,
        DataOutOfRange = -5,
        DeviceIDOutOfRange = -6,
        DIOPortInitFailed = -7,
        ComPortInitFailed = -8,
        /// <summary>
        /// The numbering skips -9. NotSafeToMove is the general form, and the members from -101 to
        /// -106 each name one blocking condition.
        /// </summary>
        NotSafeToMove = -10,
        FailToTurnOnCheckValve = -11,
        FailToTurnOffCheckValve = -12,
        MachFileOperationError = -13,
        FileNotFound = -14,
        MemoryAllocationFailed = -15,
        NotAbleToUpdateMachFile = -16,
        InvalidFolder = -17,
        ExceedMaximumPumpTurnOnPeriod = -18,
        ZFailsToMoveUp = -19,
        ZFailsToMoveDown = -20,
        ShuttleFailsToMoveIn = -21,
        ShuttleFailsToMoveOut = -22,
        ChipOrientationIncorrect = -23,
        ChipNotPresent = -24,
        CleaningPlateNotPresent = -25,
        ExtremelyLowTankPressure = -26,
        BadCalibrationData = -27,
        NoCalibrationDataFromEPROM = -28,
        DownloadFirmwareFails = -29,
        InvalidFirmwareFile = -30,
        /// <summary>
        /// Each of these names the specific part or missing item that blocks a move, such as Z
        /// being up or the shuttle being out.
        /// </summary>
        NotSafeToMoveBecauseZIsUp = -101,
        NotSafeToMoveBecauseShuttleIsOut = -102,
        NotSafeToMoveBecauseOfNoCleaningPlate = -103,
        NotSafeToMoveBecauseInterfaceActuatorIsDown = -104,
        NotSafeToMoveBecauseContainmentActuatorIsDown = -105,
        NotSafeToMoveBecauseOfNoChip = -106
    }
}
