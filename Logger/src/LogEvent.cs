/*
 * LogEvent is the record that Log.Write fills and hands to writers, and RemoteLogEvent copies its
 * fields into a serializable form. The copy turns each LogContext's stack of sections into one
 * dotted string.
 */
using System;
using System.Collections.Generic;

namespace Logger
{
	/// <summary>
	/// A class for LogEvents that can be serialized.
	/// </summary>
	[Serializable]
	public class RemoteLogEvent
	{
		/// <summary>
		/// The Content list is taken by reference, so later changes to the event's list also show
		/// here.
		/// </summary>
		public RemoteLogEvent(LogEvent ev)
		{
			this.time = ev.Time;
			this.name = ev.Name;
			this.threadID = ev.ThreadID;
			this.threadName = ev.ThreadName;
			this.content = ev.Content;
			this.code = ev.Code;
			this.level = ev.Level;
			string context = "";
			foreach (LogContext logContext in ev.Contexts)
			{
				// Reset for each context. Stack enumeration is last-in first, so Begin("A") then
				// Begin("B") gives "B.A".
				context = "";
				foreach (LogContextSection section in logContext.ContextSections)
				{
					if (context.Length > 0)
						context += ".";
					context += section.Name;
				}
				// One entry per context, in ev.Contexts order; a context with no sections adds "".
				contexts.Add(context);
			}
		}
		
		private DateTime time;
		public DateTime Time
		{
			get { return time; }
			set { time = value; }
		}
		
		private string level;
		public string Level
		{
			get { return level; }
			set { level = value; }
		}
		
		private string code;
		public string Code
		{
			get { return code; }
			set { code = value; }
		}
		
		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		private int threadID;
		public int ThreadID
		{
			get { return threadID; }
			set { threadID = value; }
		}
		
		private string threadName;
		public string ThreadName
		{
			get { return threadName; }
			set { threadName = value; }
		}
		
		/// <summary>
		/// No setter; only the constructor replaces this list.
		/// </summary>
		private List<object> content = new List<object>();
		public List<object> Content
		{
			get { return content; }
		}
		
		private List<string> contexts = new List<string>();
		public List<string> Contexts
		{
			get { return contexts; }
		}
	}
	
	/// <summary>
	/// Class for reading/writing log events into XML
	/// </summary>
	[Serializable]
	public class LogEvent
	{
		private DateTime time;
		public DateTime Time
		{
			get { return time; }
			set { time = value; }
		}

		/// <summary>
		/// Log.Write adds each registered context whose thread ids contain the writing thread or
		/// LogThreadID.Any.
		/// </summary>
		private List<LogContext> contexts = new List<LogContext>();
		public List<LogContext> Contexts
		{
			get { return contexts; }
		}
		
		/// <summary>
		/// The static Append methods pass null here.
		/// </summary>
		private string source;
		public string Source
		{
			get { return source; }
			set { source = value; }
		}
		
		/// <summary>
		/// The name of a LogEventLevel, from ToString in Log.Write.
		/// </summary>
		private string level;
		public string Level
		{
			get { return level; }
			set { level = value; }
		}
		
		private string code;
		public string Code
		{
			get { return code; }
			set { code = value; }
		}
		
		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		private int threadID;
		public int ThreadID
		{
			get { return threadID; }
			set { threadID = value; }
		}
		
		private string threadName;
		public string ThreadName
		{
			get { return threadName; }
			set { threadName = value; }
		}
		
		private List<object> content = new List<object>();
		public List<object> Content
		{
			get { return content; }
		}
	}
}
