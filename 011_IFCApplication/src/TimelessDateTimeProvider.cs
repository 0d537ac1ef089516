/*
 * DateTimeProvider subclass that accepts a start time through SetStartTime.
 */
using System;
using Logger;
namespace IFCApplication
{
	public class TimelessDateTimeProvider: ScriptEngine.DateTimeProvider
	{
		public void SetStartTime(DateTime startTime)
		{}
	}
}
