namespace ScriptEngine
{
    /// <summary>
    /// Life cycle of an asynchronous operation. Done and DONE are Completed, and EXECUTING is
    /// Running, under the names the main program uses.
    /// </summary>
    public enum AsyncOperationState
    {
        Issued,
        Initializing,
        Started,
        Running,
        Paused,
        Completed,
        Aborted,
        Done = Completed,
        DONE = Completed,
        EXECUTING = Running
    }
}
