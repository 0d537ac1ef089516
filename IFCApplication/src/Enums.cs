namespace IFCApplication
{
    /// <summary>
    /// The screens of RootForm and the pages of the master overlay. None is the default, so the
    /// first switch (to Boot) differs from the screen RootForm starts with.
    /// </summary>
    public enum Screens
    {
        None,
        Boot,
        BootEjected,
        NeedBootEject,
        EjectLoad,
        LoadChipStatus,
        ExperimentSelection,
        RunScriptConfirm,
        GenericError,
        MajorError,
        GenericConfirm,
        ScriptError,
        GenericInfo,
        ExperimentRunning,
        UserLogin,
        UserLogout,
        LoadBarcodeError,
        RunComplete,
        Tools,
        DateTime,
        ManagerUsers,
        EditUser,
        ChooseEmailNotification,
        ChooseCellularProvider,
        ManageScripts,
        EditScript,
        SynchronizationStep,
        Settings,
        NetworkSettings,
        ManualControl,
        SystemPurgeInstructions,
        InterfacePlateCleaningInstructions,
        UserSourceSelection,
        ChipRunSelection,
        EditSlaveList,
        EditGroupMode,
        AddMoreSlaves,
        EditSlave,
        SelectChipCount,
        EjectLoadSlaves,
        GenericSlavesError,
        SelectSlavesScript,
        GenericSlavesConfirm,
        SlavesRunning,
        SlavesDone
    }

    /// <summary>
    /// The state shown by a screen that has several (Boot, EjectLoad, ManageScripts).
    /// </summary>
    public enum ScreenStates
    {
        None,
        BootInit,
        BootLicense,
        Closed,
        Ejected,
        EjectError,
        CloseError,
        LoadError,
        Loaded,
        ManageScripts,
        AddScripts,
        CopyScripts
    }

    public enum ScriptRunStatus
    {
        Idle,
        Loading,
        LoadingError,
        LoadingScript,
        Running,
        Pausing,
        Paused,
        Resuming,
        Aborting,
        Finishing,
        Ejecting,
        Ejected,
        EjectingError,
        Error
    }

    /// <summary>
    /// A worker's status as the master sees it; sent as its number in presence messages, so
    /// master and workers must share this order.
    /// </summary>
    public enum SlaveStatus
    {
        Busy,
        Closed,
        Ejected,
        Loaded,
        RunningScript,
        ScriptDone,
        ScriptError,
        EjectError,
        LoadError,
        CloseError,
        MajorError
    }

    public enum GroupMode
    {
        Single,
        Master,
        Slave
    }

    /// <summary>
    /// Stored as its number in the user files.
    /// </summary>
    public enum UserType
    {
        Normal,
        Administrator,
        TechnicalSupport
    }

    public enum SynchronizationDirection
    {
        BothWays,
        FromThumbDrive,
        ToThumbDrive
    }

    public enum CellularProviders
    {
        Tmobile,
        VirginMobile,
        Cingular,
        Sprint,
        Verizon,
        Nextel,
        Att,
        Alltel,
        MetroPCS,
        SFR,
        Orange
    }

    public enum IPAddressType
    {
        Dynamic,
        Static
    }
}
