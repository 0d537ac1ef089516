 
/*
 * Client side of automation: connect by address, port and relative path, report liveness, and
 * receive server events through OnEvent.
 */
namespace AutomationInterface
{
    public interface IAutomationClient
    {
        void Connect(string serverAddress, int port, string serverRelativeAddress);
        void Disconnect();
        string GetAddress();
        void OnEvent(IAutomationServer sender, string eventCategory, string eventName, object eventMessage);
        bool IsAlive { get; }
    }
}
