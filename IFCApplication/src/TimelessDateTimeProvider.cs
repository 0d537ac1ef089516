/*
 * Gives a script clock that advances with the simulator's accumulated time instead of the wall
 * clock. The time returned is the start time set by SetStartTime plus that many seconds. Until
 * SetStartTime is called, the start is DateTime.MinValue.
 */
using System;
using OpenNETCF.WindowsCE;
using ScriptEngine;

namespace IFCApplication
{
    public class TimelessDateTimeProvider : DateTimeProvider 
    {
        private DateTime startDateTime;
        private IFCTimelessServer server;
        public TimelessDateTimeProvider(IFCTimelessServer server)
        {
            this.server = server;
        }
        public void SetStartTime(DateTime dt)
        {
            startDateTime = dt;
        }
        public override DateTime GetCurrentDateTime()
        {
            return this.startDateTime.AddSeconds(server.Simulator.AccumulatedTime);
        }
    }
}
