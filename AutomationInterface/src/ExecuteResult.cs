 
/*
 * Result codes that IAutomationServer.Execute returns; zero means success.
 */
namespace AutomationInterface
{
    public enum ExecuteResult
    {
        Success = 0,
        CannotExecute = 1,
        Error = 2,
        ArgumentMissing = 3,
        InvalidCommand = 4
    }
}
