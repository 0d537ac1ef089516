using System;
using System.Text;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Globalization;

namespace Logger
{
	/// <summary>
	/// Log class should allow user to create and append information to log database
	/// </summary>
	public class Log
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Log()
		{
			// Builds a pattern for tags written as %%name%% or %%name:format%%; group 1 captures
			// the inner text, which may not contain angle brackets.
			tagRegex = new Regex(String.Format( "{0}\\s*([^<>]+?)\\s*{1}", tagDelimiters[0], tagDelimiters[1]), RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
		}

		/// <summary>
		/// Start building a log message by beginning an activation section.
		/// </summary>
		public void Start()
		{
			// Start and Stop always act on the singleton, not on this instance, so calling them on
			// another Log still drives the shared activation state.
			Log.ActiveLog.EnterActivationSection(KnownLogActivations.None);
		}

		/// <summary>
		/// Stop the last log message by ending the activation section.
		/// </summary>
		public void Stop()
		{
			// Leaving the None section is not enough to stop writers that other open sections
			// still activate, so every writer is deactivated and closed here.
			Log.ActiveLog.ExitActivationSection(KnownLogActivations.None);
			foreach (LogWriter writer in writers)
			{
				writer.IsGlobalActive = false;
				if ( writer.IsOpen )
				{
					writer.Flush();
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Load log in XML format
		/// </summary>
		/// <param name="path">path to XML file</param>
		public void LoadConfiguration(string path)
		{
			// FileMode.Open throws if the file does not exist.
			using (FileStream input = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				LoadConfiguration(input);
			}
		}

		/// <summary>
		/// Load configuration from a string containing XML
		/// </summary>
		/// <param name="content">XML in a string</param>
		public void LoadConfigurationFromString(string content)
		{
			// The stream is written with the StreamWriter default encoding, UTF-8, before being
			// deserialized.
			MemoryStream mem = new MemoryStream();
			StreamWriter writer = new StreamWriter(mem);
			writer.Write(content);
			writer.Flush();
			// The position is rewound so the deserializer reads from the start of the written
			// content.
			mem.Position = 0;
			LoadConfiguration(mem);
		}

		/// <summary>
		/// Load log in XML format.
		/// </summary>
		/// <param name="input">Stream to XML</param>
		public void LoadConfiguration(Stream input)
		{
			XmlSerializer xs = new XmlSerializer(typeof(LogConfiguration));
			LogConfiguration config = (LogConfiguration)xs.Deserialize(input);

			// Level names are matched case-insensitively; an unknown name throws before anything
			// else is applied.
			Level = (LogEventLevel)LogEventLevel.Parse(typeof(LogEventLevel), config.Level, true);
			GenerateSourceInfo = config.GenerateSourceInfo;
			
			// automatically add context + thread ids
			LogContext c;
			foreach (LogContextConfiguration cc in config.Contexts)
			{
				c = new LogContext(cc.Name);
				foreach (string thread in cc.ThreadActivations)
				{
					// "*" maps to the wildcard id, which matches every thread; any other value
					// becomes a name-only id with ID -1.
					if (thread == "*")
						c.ThreadIDs.Add(LogThreadID.Any);
					else
						c.ThreadIDs.Add(new LogThreadID(-1, thread));
				}
				AddContext(c);
			}
			
			// look for writer type and possible constructor
			Type writer_type;
			ConstructorInfo constructor;
			LogWriter addNewLogWriter;
			foreach (LogWriterConfiguration lwc in config.Writers)
			{
				// WriterType must resolve through Type.GetType, so types outside the calling
				// assembly and mscorlib need an assembly-qualified name, which is what
				// SaveConfiguration writes.
				writer_type = Type.GetType(lwc.WriterType);
				if (writer_type != null)
				{
					constructor = writer_type.GetConstructor(new Type[0]);
					if (constructor != null)
					{
						addNewLogWriter = (LogWriter)constructor.Invoke(null);
						// The writer is added to the list before its settings are copied; an
						// exception while copying leaves a half-configured writer registered.
						Writers.Add(addNewLogWriter);
						addNewLogWriter.ConfigurationTrigger = lwc.ConfigurationTrigger;
						addNewLogWriter.Level = lwc.Level;
						foreach (KeyValuePair<string, string> values in lwc.Configurations)
							addNewLogWriter.Configurations.Add(values.Key, values.Value);
						foreach (LogActivationConfiguration a in lwc.ActivationSections)
							addNewLogWriter.ActivationSections.Add(a.Name);
						foreach (string t in lwc.ThreadActivations)
						{
							if (t == "*")
								addNewLogWriter.AddThreadActivation(LogThreadID.Any.ID);
							else
								addNewLogWriter.AddThreadActivation(t);
						}
						// A configured writer skips the throw below; every writer whose type
						// cannot be resolved or has no parameterless constructor aborts the load,
						// leaving earlier writers and contexts added.
						continue;
					}
					else
						throw new ArgumentException(string.Format("Writer of type {0} does not have a constructor with no arguments", writer_type.Name));
				}
				throw new ArgumentException("Unknown writer type " + lwc.WriterType);
			}
		}

		/// <summary>
		/// Save log into XML format
		/// </summary>
		/// <param name="path">path to XML file</param>
		public void SaveConfiguration(string path)
		{
			LogConfiguration config = new LogConfiguration();
			config.Level = level.ToString();
			config.GenerateSourceInfo = generateSourceInfo;
			
			LogContextConfiguration cc;
			foreach (LogContext c in contexts)
			{
				cc = new LogContextConfiguration();
				cc.Name = c.Name;
				foreach (LogThreadID id in c.ThreadIDs)
				{
					// ID 0 is the wildcard's id, so it is written back as "*" to round-trip
					// through LoadConfiguration.
					if (id.ID == 0)
						cc.ThreadActivations.Add("*");
					else
						cc.ThreadActivations.Add(id.Name);
				}
				config.Contexts.Add(cc);
			}
			
			LogWriterConfiguration lwc;
			LogActivationConfiguration lac;
			foreach (LogWriter lw in writers)
			{
				lwc = new LogWriterConfiguration();
				lwc.WriterType = lw.GetType().AssemblyQualifiedName;
				// The writer's own dictionary is stored by reference, not copied.
				lwc.Configurations = lw.Configurations;
				lwc.ConfigurationTrigger = lw.ConfigurationTrigger;
				lwc.Level = lw.Level;
				foreach (string name in lw.ActivationSections)
				{
					lac = new LogActivationConfiguration();
					lac.Name = name;
					lwc.ActivationSections.Add(lac);
				}
				foreach (LogThreadID id in lw.ThreadActivations)
				{
					if (id.ID == 0)
						lwc.ThreadActivations.Add("*");
					else
						lwc.ThreadActivations.Add(id.Name);
				}
				config.Writers.Add(lwc);
			}
			SaveConfiguration(config,path);
		}

		/// <summary>
		/// Serializes the configuration to the path, overwriting an existing file.
		/// </summary>
		public void SaveConfiguration(LogConfiguration config, string path)
		{
			XmlSerializer xs = new XmlSerializer(typeof(LogConfiguration));
			using (StreamWriter writer = new StreamWriter(path))
				xs.Serialize(writer, config);
		}

		/// <summary>
		/// Add log context to the log.  Duplicates will not be inserted.
		/// </summary>
		/// <param name="context">
		/// The log context to add.
		/// </param>
		public void AddContext(LogContext context)
		{
			lock (contexts)
			{
				// Contains uses reference equality because LogContext does not override Equals, so
				// two contexts with the same name can both be added.
				if (!contexts.Contains(context))
					contexts.Add(context);
			}
		}

		/// <summary>
		/// Remove a log context from the log.
		/// </summary>
		/// <param name="context">
		/// The log context to remove.
		/// </param>
		public void RemoveContext(LogContext context)
		{
			lock (contexts)
			{
				if (contexts.Contains(context))
					contexts.Remove(context);
			}
		}

		/// <summary>
		/// Find the active log context for the current thread.
		/// </summary>
		public static LogContext ActiveContext
		{
			// Returns the first registered context matching the current thread by id or name, or
			// any wildcard context; null when none matches. The list is read without taking its
			// lock.
			get
			{
				Thread thread = Thread.CurrentThread;
				LogThreadID threadID = new LogThreadID(thread.ManagedThreadId, thread.Name);
				foreach (LogContext context in activeLog.contexts)
					if (context.ThreadIDs.Contains(threadID) || context.ThreadIDs.Contains(LogThreadID.Any))
						return context;
				return null;
			}
		}

		/// <summary>
		/// Query the log for registered log contexts.
		/// </summary>
		public LogContext GetContext(string name)
		{
			// Returns the first context with that name, or null.
			return contexts.Find(delegate(LogContext lc) { return lc.Name == name; });
		}

		/// <summary>
		/// Append to log. String "param_string" is stored in database.
		/// </summary>
		/// <param name="eventName">Parameter to store in database</param>
		public static void Append(string eventName)
		{
			activeLog.Write(null, LogEventLevel.Normal, null, eventName, emptyArgs);
		}

		/// <summary>
		/// Append to log. Error string is stored in database and error parameters in xml format.
		/// </summary>
		/// <param name="code">unique id of error type</param>
		/// <param name="eventName">Error message to store in database</param>
		public static void Append(LogEventLevel level, Enum code, string eventName)
		{
			// The code is stored as the enum member's name; a null code throws.
			activeLog.Write(null, level, code.ToString(), eventName, emptyArgs);
		}

		/// <summary>
		/// Append error to database
		/// </summary>
		/// <param name="code">enum with id of error</param>
		/// <param name="eventName">Error string to store in database</param>
		public static void AppendError(Enum code, string eventName)
		{
			activeLog.Write(null, LogEventLevel.Error, code.ToString(), eventName, emptyArgs);
		}

		/// <summary>
		/// Append error to database
		/// </summary>
		/// <param name="code">enum with id of error</param>
		/// <param name="eventName">Error string to store in database</param>
		/// <param name="content">Error parameters to store in XML</param>
		public static void AppendError(Enum code, string eventName, params object[] content)
		{
			activeLog.Write(null, LogEventLevel.Error, code.ToString(), eventName, content);
		}

		/// <summary>
		/// Append error to database
		/// </summary>
		/// <param name="eventName">Error string to store in database</param>
		public static void AppendError(string eventName)
		{
			activeLog.Write(null, LogEventLevel.Error, null, eventName, emptyArgs);
		}

		/// <summary>
		/// Append error to database
		/// </summary>
		/// <param name="eventName">Error string to store in database</param>
		/// <param name="content">Error parameters to store in XML</param>
		public static void AppendError(string eventName, params object[] content)
		{
			activeLog.Write(null, LogEventLevel.Error, null, eventName, content);
		}

		/// <summary>
		/// Append info to database
		/// </summary>
		/// <param name="eventName">String to store in database</param>
		public static void Append(LogEventLevel level, string eventName)
		{
			activeLog.Write(null, level, null, eventName, emptyArgs);
		}

		/// <summary>
		/// Append info to database. Can store extra information in "content" array (stored in XML format).
		/// </summary>
		/// <param name="eventName">String to store in database</param>
		/// <param name="content">String to store in XML</param>
		public static void Append(LogEventLevel level, string eventName, params object[] content)
		{
			activeLog.Write(null, level, null, eventName, content);
		}

		/// <summary>
		/// Append info to database. Can store extra information in "content" array (stored in XML format).
		/// </summary>
		/// <param name="eventName">String to store in database</param>
		/// <param name="content">String to store in XML</param>
		public static void Append(string eventName, params object[] content)
		{
			activeLog.Write(null, LogEventLevel.Normal, null, eventName, content);
		}

		/// <summary>
		/// Writes event to Log.
		/// </summary>
		/// <param name="source">Source file or class title</param>
		/// <param name="level">Level of event</param>
		/// <param name="eventName">Event to store</param>
		/// <param name="content">Extra information to attach to event</param>
		public void Write(string source, LogEventLevel level, string code, string eventName, params object[] content)
		{
			// Lower enum values are more severe: an event passes when its level is at or below the
			// log's threshold, and again against each writer's level.
			if ( level <= this.level )
			{
				LogEvent ev = new LogEvent();
				ev.Time = DateTime.Now;
				ev.Level = level.ToString();
				ev.Name = eventName;
				ev.Code = code;
				ev.Source = source;
			
				Thread thread = Thread.CurrentThread;
				ev.ThreadID = thread.ManagedThreadId;
				ev.ThreadName = thread.Name;
				LogThreadID threadID = new LogThreadID(thread.ManagedThreadId, thread.Name);
				lock (contexts)
				{
					// An event is tagged with every matching context, not just the first as in
					// ActiveContext.
					foreach (LogContext context in contexts)
						if (context.ThreadIDs.Contains(threadID) || context.ThreadIDs.Contains(LogThreadID.Any))
							ev.Contexts.Add(context);
				}

				// A null content array throws here; the params overloads pass an empty array
				// instead.
				ev.Content.AddRange(content);

				// if day changed, restart day logs
				if ( lastEventTime.Day != ev.Time.Day )
				{
					// Exiting then entering makes day-activated writers reprocess their settings,
					// so a date tag yields a new value and RequiresUpdate can reopen the writer.
					ExitActivationSection(KnownLogActivations.Day);
					EnterActivationSection(KnownLogActivations.Day);
				}
                lastEventTime = ev.Time;

				lock (writers)
				{
					foreach (LogWriter writer in writers)
						if (level <= writer.Level && writer.IsOpen && writer.IsActive && writer.IsGlobalActive )
							writer.Write(ev);
				}
			}
		}

		/// <summary>
		/// Flush all files.
		/// </summary>
		public void Flush()
		{
			foreach (LogWriter writer in writers)
			{
				if ( writer.IsOpen )
					writer.Flush();
			}
		}

		/// <summary>
		/// Append generator data about the log (Event time, computer name, etc.)
		/// </summary>
		/// <remarks>A typical call might look like the following:
		/// Log.AppendHeader( "System Information", "System Name: MyComputer\nOS Version: Windows NT\n" );
		/// </remarks>
		/// <param name="name">The name of the type of header.</param>
		/// <param name="content">An arbitrary string to represent header information.</param>
		public static void AppendHeader(string name, string content)
		{
			activeLog.WriteHeader(name, content);
		}
		
		/// <summary>
		/// Append generator data about the log (Event time, computer name, etc.)
		/// </summary>
		/// <param name="name">The name of the type of header.</param>
		/// <param name="content">The contents of the header.</param>
		public static void AppendHeader(string name, Dictionary<string, object> content)
		{
			// build the string that gets written to the log
			StringBuilder sb = new StringBuilder();

			// A separator value writes its key as an unindented heading; other entries are
			// indented as "key : value". A null value throws.
			foreach (KeyValuePair<string, object> kvp in content)
			{
				if (kvp.Value is HeaderSeparatorClass)
					sb.Append(kvp.Key + "\n");
				else
				{
					sb.Append("   ");
					sb.Append(kvp.Key);
					sb.Append(" : ");
					sb.Append(kvp.Value.ToString() + "\n");
				}
			}
			
			activeLog.WriteHeader(name, sb.ToString());
		}
		
		/// <summary>
		/// Do not use this method - use static version AppendHeader instead.
		/// </summary>
		/// <param name="name">The name of the type of header.</param>
		/// <param name="content">An arbitrary string to represent header information.</param>
		public void WriteHeader(string name, string content)
		{
			LogHeader header = new LogHeader();
			header.Name = name;
			header.Header = content;
			lock (writers)
			{
				foreach (LogWriter writer in writers)
					if (writer.IsOpen && writer.IsActive && writer.IsGlobalActive)
						writer.Write(header);
			}
		}
		
		/// <summary>
		/// Use this method to construct a template for the various variables you might want to include in the header.
		/// </summary>
		/// <returns>A key/value based initial content for the header.</returns>
		public Dictionary<string, object> BuildCommonHeader()
		{
			return new Dictionary<string, object>
			{
				{"System Information",HeaderSeparator},
				{"System Name",       "WinCE Device"},
				{"Operating System",  Environment.OSVersion.ToString()},
				{"Culture",           CultureInfo.CurrentCulture.EnglishName},
				{"UI Culture",        CultureInfo.CurrentUICulture.EnglishName},
				{"Time",              DateTime.Now.ToString()},
				{"Versions",          HeaderSeparator},
				{"CLR runtime version", Environment.Version.ToString()},
				{"Assembly Loaded Information",HeaderSeparator}
			};
		}
		
		/// <summary>
		/// Marker type; its shared instance as a header value means the key is a section title.
		/// </summary>
		public class HeaderSeparatorClass {};
		
		private Regex tagRegex;
		/// <summary>
		/// Opening and closing tag delimiters; both are inserted into the regex unescaped.
		/// </summary>
		private static string[] tagDelimiters = { "%%", "%%" };
		/// <summary>
		/// Shared empty array so calls without content add nothing to the event.
		/// </summary>
		private static object[] emptyArgs = new object[] { };
		public static HeaderSeparatorClass HeaderSeparator = new HeaderSeparatorClass();

		/// <summary>
		/// Format custom content to cass to Log.Append methods
		/// </summary>
		/// <param name="contentName">Name of element</param>
		/// <param name="contentValue">Value of element</param>
		public static ContentElement FormatContent(string contentName, object contentValue)
		{
			return new ContentElement() { Name = contentName, Value = contentValue };
		}

		/// <summary>
		/// The singleton is built before any static member is used, so the static Append methods
		/// never see a null log.
		/// </summary>
		static Log()
		{
			activeLog = new Log();
		}

		private static Log activeLog;

		/// <summary>
		/// The singleton instance of Log
		/// </summary>
		public static Log ActiveLog
		{
			get { return activeLog; }
		}

		/// <summary>
		/// Seeded at construction so the first event of the same day does not restart the Day
		/// section.
		/// </summary>
		private DateTime lastEventTime = DateTime.Now;

		private List<LogWriter> writers = new List<LogWriter>();
		/// <summary>
		/// Log writers associated with this instance of Log
		/// </summary>
		public List<LogWriter> Writers
		{
			get { return writers; }
		}

		/// <summary>
		/// Log writers associated with the singleton instance of Log
		/// </summary>
		public static List<LogWriter> ActiveWriters
		{
			get { return activeLog.Writers; }
		}

		/// <summary>
		/// Adds a process configuration handler to the log.
		/// </summary>
		public event ProcessConfigurationHandler ProcessConfiguration
		{
			// Synchronized accessors lock on the instance so concurrent subscribe and unsubscribe
			// do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { processConfigurationHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { processConfigurationHandler -= value; }
		}

		/// <summary>
		/// Adds a process configuration tag handler to the log.
		/// </summary>
		public event ProcessConfigurationTagHandler ProcessConfigurationTag
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { processConfigurationTagHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { processConfigurationTagHandler -= value; }
		}

		private ProcessConfigurationHandler processConfigurationHandler;
		private ProcessConfigurationTagHandler processConfigurationTagHandler;

		private List<string> activations = new List<string>();
		private List<LogContext> contexts = new List<LogContext>();
		private LogEventLevel level = LogEventLevel.Information;
		private bool generateSourceInfo = false;
		private bool asynchronous = false;

		/// <summary>
		/// Level of event filtering.
		/// </summary>
		public LogEventLevel Level
		{
			get { return level; }
			set { level = value; }
		}
		
		/// <summary>
		/// Toggle to generate source information.
		/// </summary>
		public bool GenerateSourceInfo
		{
			get { return generateSourceInfo; }
			set { generateSourceInfo = value; }
		}
		
		/// <summary>
		/// Asynchronous flag of the log.
		/// </summary>
		public bool Asynchronous
		{
			get { return asynchronous; }
			set { asynchronous = value; }
		}

		/// <summary>
		/// Close an activation section.  Log writers that are activated by the remaining 
		/// activation sections will be reopened.
		/// </summary>
		/// <param name="activationSection">The activation section</param>
		public void ExitActivationSection(KnownLogActivations activationSection)
		{
			ExitActivationSection(activationSection.ToString());
		}
		
		/// <summary>
		/// Removing a section can both turn writers off and, for writers that were inactive but
		/// match a remaining section, reopen them with freshly processed settings.
		/// </summary>
		public void ExitActivationSection(string activationSectionName)
		{
			ConfigurationDictionary processedConfiguration;
			// Exiting a section that is not open does nothing, so unmatched exits are harmless.
			lock (activations)
			{
				// if section is open, remove it; otherwise, ignore it
				if (activations.Contains(activationSectionName))
					activations.Remove(activationSectionName);
				else
					return;
			}
			
			lock(writers)
			{
				// we are removing an activation section.  does this turn off any writers?
				foreach (LogWriter active in writers)
				{
					// are any of the activation sections in the current activation stack?
					// if so, the writer must open.
					if ( active.IsGlobalActive )
					{
						// A writer stays active while any other open section still lists it.
						if (!CheckWriterActivation(active))
							active.IsGlobalActive = false;
					}
					// is this a writer opening that was just closed?  check configuration and update
					else if ( CheckWriterActivation(active) )
					{
						processedConfiguration = DoProcessConfiguration(active, active.Configurations);

						// if the log is not open, open it with current configuration
						if ( !active.IsOpen )
						{
							active.ProcessedConfigurations = processedConfiguration;
							active.Open();
						}
						// update the log if configurations are different than last time
						else if ( active.RequiresUpdate(active.ProcessedConfigurations, processedConfiguration) )
						{
							// The writer is flushed and closed before reopening so buffered output
							// goes to the old target, such as yesterday's file.
							active.Flush();
							active.Close();
							active.ProcessedConfigurations = processedConfiguration;
							active.Open();
						}
						active.IsGlobalActive = true;
					}
				}
			}
		}

		/// <summary>
		/// Called inside the writers lock but reads activations without its lock.
		/// </summary>
		private bool CheckWriterActivation(LogWriter writer)
		{
			if ( activations.Count == 0 )
				return false;
			
			// is any of the activation sections being executed?  if so, open the log.
			foreach (string activation in activations)
				if (writer.ActivationSections.Contains(activation))
					return true;
			return false;
		}

		/// <summary>
		/// Open up an activation section.  Log writers activated by the section will be opened
		/// or reopened with their current configuration.
		/// </summary>
		/// <param name="activationSection">The activation section</param>
		public void EnterActivationSection(KnownLogActivations activationSection)
		{
			EnterActivationSection(activationSection.ToString());
		}

		/// <summary>
		/// Open up an activation section.  Log writers activated by the section will be opened
		/// or reopened with their current configuration.
		/// </summary>
		/// <param name="activationSectionName">The name of the activation section</param>
		public void EnterActivationSection(string activationSectionName)
		{
			ConfigurationDictionary processedConfiguration;
			// Entering an already open section returns early, so nested enters of one name are not
			// counted and one exit closes it.
			lock (activations)
			{
				// if it is already in the section, stop
				if (activations.Contains(activationSectionName))
					return;
				else
					activations.Add(activationSectionName);
			}

			lock (writers)
			{
				// we are adding an activation section.  does this turn on any writers?
				foreach (LogWriter writer in writers)
				{
					// are any of the activation sections in the current activation stack?
					// if so, the writer must open.
					if (CheckWriterActivation(writer))
					{
						processedConfiguration = DoProcessConfiguration(writer, writer.Configurations);
						
						// if the log is not open, open it with current configuration
						if ( !writer.IsOpen )
						{
							writer.ProcessedConfigurations = processedConfiguration;
							writer.Open();
						}
						// update the log if configurations are different than last time
						else if (writer.RequiresUpdate(writer.ProcessedConfigurations, processedConfiguration))
						{
							writer.Flush();
							writer.Close();
							writer.ProcessedConfigurations = processedConfiguration;
							writer.Open();
						}
						writer.IsGlobalActive = true;
					}
					else
						writer.IsGlobalActive = false;
				}
			}
		}

		/// <summary>
		/// Runs the whole-configuration handler first, then expands tags in each value; a handler
		/// that leaves ProcessedConfiguration null keeps the input. The result is always a new
		/// dictionary, so the writer's stored settings are never changed. Example:
		/// "log_%%date:yyyyMMdd%%.txt" on 5 March 2024 becomes "log_20240305.txt".
		/// </summary>
		private ConfigurationDictionary DoProcessConfiguration(LogWriter writer, ConfigurationDictionary config)
		{
			ConfigurationDictionary processed = config;
			ProcessConfigurationArgs processedConfigArgs;
			if (processConfigurationHandler != null)
			{
				processedConfigArgs = new ProcessConfigurationArgs();
				processedConfigArgs.Configuration = processed;
				processedConfigArgs.ProcessedConfiguration = null;
				processConfigurationHandler(writer, processedConfigArgs);
				if (processedConfigArgs.ProcessedConfiguration != null)
					processed = processedConfigArgs.ProcessedConfiguration;
			}
			
			ConfigurationDictionary finalConfig = new ConfigurationDictionary();
			string val;
			Match match;
			string tag, processedVal, key, format;
			string[] split;
			ProcessConfigurationTagArgs processedTagArgs = null;
			bool customProcessed;
			foreach (KeyValuePair<string, string> current in processed)
			{
				val = current.Value;
				// Matches come from the unmodified value, so a replacement cannot create new tags.
				for (match = tagRegex.Match(current.Value); match.Success; match = match.NextMatch())
				{
					tag = match.Groups[1].Value;
					processedVal = null;
					key = null;
					format = null;
					if (tag.IndexOf(":") >= 0)
					{
						// Only the first colon splits key and format, so time formats such as
						// "HH:mm" stay whole.
						split = tag.Split(new char[] { ':' }, 2);
						key = split[0];
						format = split[1].Trim();
					}
					else
						key = tag;
					// Keys are matched case-insensitively by lowering them; the format keeps its
					// case.
					key = key.Trim().ToLower();
					
					// process custom tags first
					customProcessed = false;
					if (processConfigurationTagHandler != null)
					{
						processedTagArgs = new ProcessConfigurationTagArgs();
						processedTagArgs.Key = current.Key;
						processedTagArgs.Tag = key;
						processedTagArgs.Format = format;
						processedTagArgs.TagValue = null;
						processConfigurationTagHandler(writer, processedTagArgs);
						if (processedTagArgs.TagValue != null)
						{
							customProcessed = true;
							processedVal = processedTagArgs.TagValue;
						}
					}
					
					// the custom event handler did not find the tag, so use the default one
					if (!customProcessed)
						processedVal = DoProcessConfigurationTag(key, format);

					// replace value in string if tag is processed
					if (processedVal != null)
						val = val.Replace(match.Groups[0].Value, processedVal);
					else
						val = val.Replace(match.Groups[0].Value, "");
				}
				finalConfig.Add(current.Key, val);
			}
			return finalConfig;
		}

		private string DoProcessConfigurationTag(string tag, string format)
		{
			string returned;
			try
			{
				switch (tag)
				{
					// A null format gives the default ToString output.
					case "processid":    returned = Process.GetCurrentProcess().Id.ToString(format); break;
					case "date":         returned = DateTime.Today.ToString(format); break;
					case "time":
					case "datetime":     returned = DateTime.Now.ToString(format); break;
					case "computername": returned = "WinCE_Device"; break;
					case "username":     returned = "Guest"; break;
					case "productname":  returned = "Product"; break;
                    case "productversion": returned = Environment.OSVersion.ToString(); break;
					default:             returned = null; break;
				}
			}
			catch (FormatException)
			{
				returned = null;
			}
			return returned;
		}
	}

	/// <summary>
	/// Object to code information into the XML log
	/// </summary>
	public class ContentElement
	{
		public string Name;
		public object Value;
	}
}
