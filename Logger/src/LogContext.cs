using System;
using System.Threading;
using System.Collections.Generic;

namespace Logger
{
	/// <summary>
	/// The LogContext holds information for a particular thread or thread group
	/// to to identify threads and write hierarchical Log contexts.
	/// </summary>
	[Serializable()]
	public class LogContext
	{
		private string name;
		/// <summary>
		/// The name of the context
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Replaced by Add and Remove with a changed copy under the contexts lock, so a list that
		/// Write is enumerating is never modified.
		/// </summary>
		private List<LogThreadID> threadIDs = new List<LogThreadID>();
		/// <summary>
		/// The list of log thread ids
		/// </summary>
		internal List<LogThreadID> ThreadIDs
		{
			get { return threadIDs; }
		}

		private Stack<LogContextSection> contexts = new Stack<LogContextSection>();
		/// <summary>
		/// The stack of log context sections.  This stack contains information regarding 
		/// the hierarchy of Log contexts.
		/// </summary>
		public Stack<LogContextSection> ContextSections
		{
			get { return contexts; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name"></param>
		public LogContext(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Begin a hierarchical context segment.
		/// </summary>
		/// <param name="section">The name of the context segment.</param>
		public void Begin(string section)
		{
			LogContextSection context;
			lock (contexts)
			{
				context = new LogContextSection(section);
				contexts.Push(context);
			}
		}

		/// <summary>
		/// End a hierarchical context segment.
		/// </summary>
		public void End()
		{
			lock (contexts)
			{
				if (contexts.Count > 0)
					contexts.Pop();
			}
		}
		
		/// <summary>
		/// End "levels" number of hierarchical context segments.
		/// </summary>
		/// <param name="levels">The number of context iterations to exit.</param>
		public void End(int levels)
		{
			int i;
			lock (contexts)
			{
				// Stops popping silently once the stack is empty, so a levels value larger than
				// the depth is safe; zero or negative pops nothing.
				for (i = 0; i < levels; i++)
				{
					if (contexts.Count > 0)
						contexts.Pop();
				}
			}
		}
		
		/// <summary>
		/// Add the current thread to the context.
		/// </summary>
		public void Add()
		{
			Add(Thread.CurrentThread);
		}

		/// <summary>
		/// Remove the current thread to the context.
		/// </summary>
		public void Remove()
		{
			Remove(Thread.CurrentThread);
		}

		/// <summary>
		/// Add a thread to the context.
		/// </summary>
		/// <param name="thread">The thread reference thats ManagedThreadID is added to the context.</param>
		public void Add(Thread thread)
		{
			Add(thread.ManagedThreadId);
		}

		/// <summary>
		/// Remove a thread from the context.
		/// </summary>
		/// <param name="thread">The thread reference thats ManagedThreadID is removed from the context.</param>
		public void Remove(Thread thread)
		{
			Remove(thread.ManagedThreadId);
		}

		/// <summary>
		/// Add a managed thread ID to the context.
		/// </summary>
		/// <param name="threadID">The ID of the managed thread to add.</param>
		public void Add(int threadID)
		{
			// An id-only entry with a null name matches only by id.
			LogThreadID tid = new LogThreadID(threadID, null);
			ChangeThreadIDs(tid, true);
		}

		/// <summary>
		/// Remove a managed thread ID from the context.
		/// </summary>
		/// <param name="threadID">The ID of the managed thread to remove.</param>
		public void Remove(int threadID)
		{
			LogThreadID tid = new LogThreadID(threadID, null);
			ChangeThreadIDs(tid, false);
		}

		private void ChangeThreadIDs(LogThreadID tid, bool add)
		{
			lock (contexts)
			{
				if (threadIDs.Contains(tid) == add)
					return;
				List<LogThreadID> copy = new List<LogThreadID>(threadIDs);
				if (add)
					copy.Add(tid);
				else
					copy.Remove(tid);
				threadIDs = copy;
			}
		}
		
		/// <summary>
		/// Add a named thread to the context.  
		/// </summary>
		/// <param name="name">The detail of the thread context.</param>
		public void Add(string name)
		{
			// A named entry gets ID -1, which Equals never treats as matching by id, so it matches
			// only by name.
			LogThreadID tid = name == "*" ? LogThreadID.Any : new LogThreadID(-1, name);
			ChangeThreadIDs(tid, true);
		}
		
		/// <summary>
		/// Remove a named thread to the context.  
		/// </summary>
		/// <param name="name">The detail of the thread context.</param>
		public void Remove(string name)
		{
			LogThreadID tid = name == "*" ? LogThreadID.Any : new LogThreadID(-1, name);
			ChangeThreadIDs(tid, false);
		}
	}
	
	/// <summary>
	/// This class holds the context detail for a particular context iteration in
	/// a log.
	/// </summary>
	public class LogContextSection
	{
		private string name;
		/// <summary>
		/// The name of the context iteration
		/// </summary>
		public string Name
		{
			get { return name; }
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The name of the context iteration</param>
		public LogContextSection(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// This structure represents a log event thread id
	/// </summary>
	internal struct LogThreadID : IEquatable<LogThreadID>
	{
		public int ID;
		public string Name;

		public override bool Equals(object obj)
		{
			return obj != null && obj is LogThreadID && Equals((LogThreadID)obj);
		}

		/// <summary>
		/// The hash uses the name when present, but Equals also matches by id alone, so two equal
		/// values with different names can hash differently; lookups are linear and do not depend
		/// on hashing.
		/// </summary>
		public override int GetHashCode()
		{
			if (Name != null)
				return Name.GetHashCode();
			return ID.GetHashCode();
		}

		#region IEquatable<LogThreadID> Members

		public bool Equals(LogThreadID other)
		{
			// Equal when both ids match and are not -1, or when the other's name is non-null and
			// the same. Example: (5,null) equals (5,"worker"), while (-1,"a") equals (7,"a") only
			// by name.
			return (other.ID == ID && ID != -1) || (other.Name != null && other.Name == Name);
		}

		#endregion

		public LogThreadID(int id, string name)
		{
			this.ID = id;
			this.Name = name;
		}

		/// <summary>
		/// Wildcard entry, written to XML as "*"; Write and ActiveContext test for it explicitly,
		/// so it matches any thread.
		/// </summary>
		public static LogThreadID Any = new LogThreadID(0, "*");
	}
}
