/*
 * LogWriter subclass that overrides both Write overloads, one for log events and one for headers.
 */
using Logger;
using RemoteLogs;
namespace IFCApplication.Windows
{
	public class RemoteLogWriter: LogWriter
	{
		public override void Write(LogEvent logEvent)
		{}
		public override void Write(LogHeader header)
		{}
	}
}
