// Stand-in for OpenNETCF (Compact Framework extensions, not served by any registry):
// only the members the project calls, handed on to the full framework.
using System;

namespace OpenNETCF.Threading
{
    public enum EventResetMode
    {
        AutoReset,
        ManualReset
    }

    public class EventWaitHandle : System.Threading.EventWaitHandle
    {
        public EventWaitHandle(bool initialState, EventResetMode mode)
            : base(initialState, mode == EventResetMode.AutoReset
                ? System.Threading.EventResetMode.AutoReset : System.Threading.EventResetMode.ManualReset)
        {
        }

        /// <summary>Returns the index of the signalled handle, or WaitTimeout.</summary>
        public static int WaitAny(EventWaitHandle[] waitHandles, int millisecondsTimeout, bool exitContext)
        {
            return System.Threading.WaitHandle.WaitAny(waitHandles, millisecondsTimeout, exitContext);
        }
    }
}

namespace OpenNETCF.WindowsCE
{
    public static class DateTimeHelper
    {
        // Setting the device clock is kept as an offset: this machine's clock is not changed.
        private static TimeSpan offset = TimeSpan.Zero;

        public static DateTime LocalTime
        {
            get { return DateTime.Now + offset; }
            set { offset = value - DateTime.Now; }
        }
    }
}

namespace OpenNETCF.Net.NetworkInformation
{
    public interface INetworkInterface
    {
    }
}
