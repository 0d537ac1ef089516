/*
 * Turns an assembly version into Major.Minor-year-month-day. It reads Build as days after
 * 2000-01-01 and adds Minor times two seconds, so version 1.3.31 gives 1.3-2000-02-01.
 */
using System;
using System.Reflection;

namespace IFCApplication
{
	public class VersionParser
	{
		public static string Parse(Assembly assembly) 
		{

			DateTime start = new DateTime(2000, 1, 1);
			Version version = assembly.GetName().Version;
			start = start.AddDays(Convert.ToDouble(version.Build));
			start = start.AddSeconds(Convert.ToDouble(version.Minor) * 2);
			return string.Format(
				"{0}.{4}-{1}-{2:00}-{3:00}",
				version.Major, start.Year, start.Month, start.Day, version.Minor);
		}

	}
}
