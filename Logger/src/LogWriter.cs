using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Provides a base class for a writer that writes log events to an output device.
    /// </summary>
    /// <remarks>
    /// <para style="Title">
    ///   Overview</para>
    /// <para>
    ///   Each writer can be activated individually by a list-driven process, using the
    ///   <see cref="ThreadActivations"/> and <see cref="ActivationSections"/> lists.</para>
    /// </remarks>
    public class LogWriter
    {
        #region Private Variables

        private bool isOpen = false;
        private LogEventLevel eventLevel;
        private LogWriterConfigurationTrigger configurationTrigger = LogWriterConfigurationTrigger.Once;
        private bool isGlobalActive = false;
        private List<LogThreadID> threadActivations = new List<LogThreadID>();

        private ConfigurationDictionary configurations = new ConfigurationDictionary();

        //this holds the processed configuration dictionary, it is used to return all
        //process configurations for a log wirter
        private ConfigurationDictionary processedConfigurations = null;

        protected List<string> activationSections = new List<string>();

        #endregion

        public virtual bool RequiresUpdate(ConfigurationDictionary oldConfig, ConfigurationDictionary newConfig)
        {
            if (configurationTrigger == LogWriterConfigurationTrigger.Once)
            {
                return false;
            }

            // Returns true as soon as any key is missing from the new set or maps to a different
            // string; both directions are checked so added and removed keys both count. With the
            // trigger left at Once this always returns false whatever the sets hold.
            foreach (string key in oldConfig.Keys)
            {
                if (!newConfig.ContainsKey(key))
                {
                    return true;
                }
                // The dictionaries hold strings, so this compares contents, not references. Key
                // lookup ignores case, but values must match exactly: "Overwrite" and "overwrite"
                // count as a change.
                if (oldConfig[key] != newConfig[key])
                {
                    return true;
                }
            }
            foreach (string key in newConfig.Keys)
            {
                if (!oldConfig.ContainsKey(key))
                {
                    return true;
                }
            }

            return false;
        }

        public virtual void Open()
        {
            isOpen = true;
        }

        public virtual void Close()
        {
            isOpen = false;
        }

        public virtual void Flush()
        {
        }

        public virtual void Write(LogEvent ev)
        {
        }

        public virtual void Write(LogHeader header)
        {
        }

        #region Properties

        //--------------------------------------------------------
        //Properties
        ///<summary>
        ///The state of an instance of the LogWriter class.
        ///</summary>
        ///<remarks>
        ///<para>
        ///To open a LogWriter, use the respective values of writer initialization and
        ///configuration. To close a open LogWriter, use LogWriter.Close(void).</para>
        ///</remarks>
        ///<value>
        ///The IsOpen property.
        ///</value>
        ///<see cref="Open"/>
        ///<see cref="Close"/>
        ///<seealso cref="Logger.LogWriter.Open" />
        ///<seealso cref="Logger.LogWriter.Close" />
        public bool IsOpen
        {
            get { return isOpen; }
        }

        ///<summary>
        ///Summary description for Level.
        ///</summary>
        ///<value>
        ///The Level property.
        ///</value>
        ///<see cref="LogEventLevel"/>
        ///<see cref="Logger.LogEventLevel" />
        public LogEventLevel Level
        {
            get { return eventLevel; }
            set { eventLevel = value; }
        }

        /// <summary>
        /// Gets or sets the condition at which the writer is configured.
        /// </summary>
        public LogWriterConfigurationTrigger ConfigurationTrigger
        {
            get { return configurationTrigger; }
            set { configurationTrigger = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this log writer should be activated independently from the activation
        /// process that concerns each individual thread.
        /// </summary>
        public bool IsGlobalActive
        {
            get { return isGlobalActive; }
            set { isGlobalActive = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="LogWriter"/> is active on the calling thread.
        /// </summary>
        public bool IsActive
        {
            get
            {
                bool activated = false;
                // Only the ID is set here, while the setter also stores the thread name. Whether
                // this lookup finds an entry added through the setter depends on how LogThreadID
                // defines equality.
                LogThreadID thread = new LogThreadID();
                thread.ID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                lock (threadActivations)
                {
                    // An entry equal to LogThreadID.Any activates the writer on every thread.
                    activated = threadActivations.Contains(thread) || threadActivations.Contains(LogThreadID.Any);
                }

                return activated;
            }
            set
            {
                LogThreadID thread;
                // The list is shared across threads, so the check and the add or remove are done
                // under one lock to keep duplicates out.
                lock (threadActivations)
                {
                    thread = new LogThreadID();
                    thread.Name = System.Threading.Thread.CurrentThread.Name;
                    thread.ID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                    if (value == false && threadActivations.Contains(thread))
                    {
                        threadActivations.Remove(thread);
                    }
                    if (value == true && !threadActivations.Contains(thread))
                    {
                        threadActivations.Add(thread);
                    }
                }
            }
        }

        public void AddThreadActivation(int threadID)
        {
            LogThreadID thread;
            lock (threadActivations)
            {
                thread = new LogThreadID();
                thread.Name = null;
                thread.ID = threadID;
                if (!threadActivations.Contains(thread))
                {
                    threadActivations.Add(thread);
                }
            }
        }

        public void AddThreadActivation(string threadName)
        {
            LogThreadID thread;
            lock (threadActivations)
            {
                thread = new LogThreadID();
                thread.Name = threadName;
                // A name of "*" is stored with ID 0 and any other name with ID -1, so a name-only
                // entry never carries the ID of a real managed thread. Remove must build the entry
                // the same way or Contains will not match it.
                thread.ID =
                    threadName == "*"
                        ? 0
                        : -1;
                if (!threadActivations.Contains(thread))
                {
                    threadActivations.Add(thread);
                }
            }
        }

        public void RemoveThreadActivation(int threadID)
        {
            LogThreadID thread;
            lock (threadActivations)
            {
                thread = new LogThreadID();
                thread.Name = null;
                thread.ID = threadID;
                if (threadActivations.Contains(thread))
                {
                    threadActivations.Remove(thread);
                }
            }
        }

        public void RemoveThreadActivation(string threadName)
        {
            LogThreadID thread;
            lock (threadActivations)
            {
                thread = new LogThreadID();
                thread.Name = threadName;
                thread.ID =
                    threadName == "*"
                        ? 0
                        : -1;
                if (threadActivations.Contains(thread))
                {
                    threadActivations.Remove(thread);
                }
            }
        }

        /// <summary>
        /// Known sections are stored by their enum name, so
        /// AddActivationSection(KnownLogActivations.Day) and AddActivationSection("Day") add the
        /// same entry.
        /// </summary>
        public void AddActivationSection(KnownLogActivations section)
        {
            AddActivationSection(section.ToString());
        }

        public void AddActivationSection(string section)
        {
            lock (activationSections)
            {
                if (!activationSections.Contains(section))
                {
                    activationSections.Add(section);
                }
            }
        }

        public void RemoveActivationSection(KnownLogActivations section)
        {
            RemoveActivationSection(section.ToString());
        }

        public void RemoveActivationSection(string section)
        {
            lock (activationSections)
            {
                if (activationSections.Contains(section))
                {
                    activationSections.Remove(section);
                }
            }
        }

        /// <summary>
        /// This returns the live list rather than a copy; callers that change it must lock on the
        /// list itself, as the members above do.
        /// </summary>
        internal List<LogThreadID> ThreadActivations
        {
            get { return threadActivations; }
        }

        public ConfigurationDictionary Configurations
        {
            get { return configurations; }
        }

        /// <summary>
        /// gets or sets the configuration that was used to open and configure this log writer after the
        /// open configuration was released
        /// </summary>
        internal ConfigurationDictionary ProcessedConfigurations
        {
            get { return processedConfigurations; }
            set { processedConfigurations = value; }
        }

        internal List<string> ActivationSections
        {
            get { return activationSections; }
        }

        #endregion
    }

    /// <summary>
    /// Provides a base class for writer that writes to a <see cref="Stream"/>.
    /// </summary>
    public class StreamLogWriter : LogWriter
    {
        private string separator = "; ";
        /// <summary>
        /// This is static, so it applies to every stream writer in the process. While it is true,
        /// each line is flushed as soon as it is written.
        /// </summary>
        private static bool alwaysFlush = true;

        public StreamLogWriter() : base()
        {
        }

        /// <summary>
        /// Gets or sets the value that is used to separate context elements in the logged output.
        /// </summary>
        /// <value>By default the value is "; "</value>
        public string Separator
        {
            get { return separator; }
            set { separator = value; }
        }

        public override void Write(LogEvent ev)
        {
            StringBuilder sb = new StringBuilder();
            // A line looks like "[2024-01-31@13:05:09]; App.Db.Query; Source; Name; 7; key;
            // value". The "[", "@" and "]" are literal characters in the format string.
            sb.Append(ev.Time.ToString("[yyyy-MM-dd@HH:mm:ss]"));
            sb.Append(separator);

            //write regular context
            for (int ci = 0; ci < ev.Contexts.Count; ci++)
            {
                LogContext c = ev.Contexts[ci];
                sb.Append(c.Name);
                if (c.ContextSections.Count > 0)
                {
                    sb.Append('.');
                    LogContextSection[] contextSections = c.ContextSections.ToArray();
                    // Sections are written from the last list element to the first. Sections A, B,
                    // C under context "App" therefore print as "App.C.B.A", with no trailing dot.
                    for (int si = contextSections.Length - 1; si >= 0; si--)
                    {
                        LogContextSection section = contextSections[si];
                        sb.Append(section.Name);
                        if (si > 0)
                        {
                            sb.Append(".");
                        }
                    }
                }

                // Several contexts are joined with ":", and a colon goes only between them, never
                // after the last one.
                if (ci < ev.Contexts.Count - 1)
                {
                    sb.Append(":");
                }
            }

            if (ev.Source != null)
            {
                sb.Append(separator);
                sb.Append(ev.Source);
            }
            sb.Append(separator);
            sb.Append(ev.Name);
            sb.Append(separator);
            // The thread name is printed when the thread has one; otherwise the numeric ID is
            // used.
            if (ev.ThreadName == null)
            {
                sb.Append(ev.ThreadID);
            }
            else
            {
                sb.Append(ev.ThreadName);
            }
            sb.Append(separator);
            for (int i = 0; i < ev.Content.Count; i++)
            {
                object o = ev.Content[i];
                // A ContentElement prints as name, separator, value. Any other object goes through
                // StringBuilder.Append(object), and a null element adds nothing.
                if (o is ContentElement)
                {
                    ContentElement ce = o as ContentElement;
                    sb.Append(ce.Name);
                    sb.Append(separator);
                    sb.Append(ce.Value);
                }
                else
                {
                    sb.Append(o);
                }
                if (i < ev.Content.Count - 1)
                {
                    sb.Append(separator);
                }
            }

            WriteToStream(sb.ToString());
        }

        /// <summary>
        /// Subclasses override this to buffer lines or drop them. The field sw must be assigned
        /// before the first write, which FileLogWriter does in Open.
        /// </summary>
        protected virtual void WriteToStream(string s)
        {
            sw.WriteLine(s);
            if (alwaysFlush)
                sw.Flush();
        }

        public override void Write(LogHeader header)
        {
            int lineLength = 0;
            int maxLineLength = 0;
            // The last character ends the final line but is itself not counted. For "ab\ncde" the
            // widths are 2 and 2, so the star rows are 12 characters long.
            for (int i = 0; i < header.Header.Length; i++)
            {
                if (header.Header[i] == '\n' || i == header.Header.Length - 1)
                {
                    maxLineLength = Math.Max(lineLength, maxLineLength);
                    lineLength = 0;
                }
                else
                {
                    lineLength++;
                }
            }


            StringBuilder sb = new StringBuilder();
            // The star row is the widest header line plus 10. An empty header gives a 10-star row.
            for (int i = 0; i < maxLineLength + 10; i++)
            {
                sb.Append('*');
            }
            sb.Append("\n\n");
            sb.Append("      ");
            sb.Append(header.Name);
            sb.Append("\n");
            sb.Append(header.Header);
            sb.Append("\n\n");
            for (int i = 0; i < maxLineLength + 10; i++)
            {
                sb.Append('*');
            }
            sb.Append("\n");

            WriteToStream(sb.ToString());
        }

        protected StreamWriter sw;
    }

    /// <summary>
    /// Provides a log writer that writes log events to a file.
    /// </summary>
    public class FileLogWriter : StreamLogWriter
    {
        private bool append;
        public bool Append
        {
            get { return append; }
            set { append = value; }
        }

        public override void Open()
        {
            //this was added to allow whether we want to overwrite existing files
            bool append = true;
            string s;
            // Any mode other than "overwrite", or no mode at all, appends to an existing file. Key
            // lookup ignores case, but the value match is exact.
            if (ProcessedConfigurations.TryGetValue("mode", out s))
            {
                switch (s)
                {
                    case "overwrite":
                        append = false;
                        break;
                    default:
                        break;
                }
            }

            // If no path is configured, a new file name is built from a GUID on every Open, so
            // each run writes to a separate file.
            string pathReplacementString = "\\Hard Disk\\ELRINOR\\Log\\log_file_" + Guid.NewGuid().ToString() + ".txt";
            if (!ProcessedConfigurations.TryGetValue("path", out s))
            {
                s = pathReplacementString;
            }

            string path = s;
            // This creates every missing folder on the way to the file. Because the file is shared
            // for Read, other processes can read the log while it is still open.
            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            if (!File.Exists(path) || !append)
            {
                sw = new StreamWriter(File.Open(path, FileMode.Create, FileAccess.Write, FileShare.Read));
            }
            else
            {
                sw = new StreamWriter(File.Open(path, FileMode.Append, FileAccess.Write, FileShare.Read));
            }

            base.Open();
        }

        public override void Close()
        {
            // The stream is closed even when the writer was never marked open, so a stream that
            // was created before Open failed is still released.
            Flush();
            if (IsOpen) base.Close();
            if (sw != null) sw.Close();
        }

        public override void Flush()
        {
            if (IsOpen && sw != null) sw.Flush();
        }
    }

    /// <summary>
    /// Reduces disk io by holding onto log lines until a flush or several other events occur
    /// </summary>
    /// <remarks>
    /// NOTE: Delayed writing means that the log writer may crash without writing anything due to having an overflow
    /// of lines being held, be wise of this.
    /// </remarks>
    public class DelayedFileLogWriter : FileLogWriter
    {
        private List<string> toWrite = new List<string>();

        public DelayedFileLogWriter() : base() { }

        /// <summary>
        /// Lines are only held in memory here. Nothing reaches the file until Flush is called, so
        /// the buffer keeps growing until then.
        /// </summary>
        protected override void WriteToStream(string s)
        {
            toWrite.Add(s);
        }

        public override void Flush()
        {
            if (IsOpen && sw != null)
            {
                // If the writer is not open, the buffered lines are dropped without being written,
                // because the Clear below runs in either case.
                foreach (string s in toWrite)
                {
                    sw.WriteLine(s);
                }
                sw.Flush();
            }
            //noone else needs this data
            toWrite.Clear();
        }

        // Finalizer
        ~DelayedFileLogWriter()
        {
            // Any exception is swallowed, because an exception escaping a finalizer would end the
            // process. Since finalizers run in no set order, the StreamWriter may already be
            // finalized when this runs.
            try
            {
                // Write whats left in the toWrite buffer to file
                this.Flush();
                // Close the file stream
                this.Close();
            }
            catch
            {
                // Do nothing
            }
        }
    }

    public class DebugLogWriter : StreamLogWriter
    {
        /// <summary>
        /// This discards every line, so events are formatted but never stored anywhere.
        /// </summary>
        protected override void WriteToStream(string s)
        {
        }
    }

    public enum KnownLogActivations
    {
        None,
        ApplicationInstance,
        Day
    }

    public enum LogWriterConfigurationTrigger
    {
        Once,
        Activation
    }
}
