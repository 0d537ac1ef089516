/*
 * Forwards each log event to the automation server as an INTERNAL LOG event, dropping events while
 * no server instance exists; headers are not forwarded.
 */
using Logger;
using Automation;

namespace IFCApplication
{
	public class RemoteLogWriter : LogWriter
	{
		public override void Write(LogEvent ev)
		{
            if (AutomationServer.Instance == null)
                return;
			AutomationServer.Instance.DispatchEvent("INTERNAL", "LOG", new RemoteLogEvent(ev));
		}

		public override void Write(LogHeader header)
		{
            if (AutomationServer.Instance != null)
            {
            }
		}
	}
}
