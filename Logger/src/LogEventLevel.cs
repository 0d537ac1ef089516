namespace Logger
{
    /// <summary>
    /// Represents the method that handles the processing of a configuration.
    /// </summary>
    public delegate void ProcessConfigurationHandler(object sender, ProcessConfigurationArgs args);

    /// <summary>
    /// Represents a tag event during the processing of a configuration, used in the case of 
    /// tags that depend on data from other tags for example the &lt;filesize&gt; tag depends on
    /// I/O with a specific file, with this event you can instruct elements in the configuration
    /// to process after all tags are completely processed.
    /// </summary>
    public delegate void ProcessConfigurationTagHandler(object sender, ProcessConfigurationTagArgs args);

    /// <summary>
    /// The severity of an event. Ranges from critical to normal. Logging events that are more severe than normal should
    /// be kept to a minimum and be reserved for instance in case of critical errors and so forth. Each event must be assigned
    /// its given severity as well to make the log event more senseful and make filtering more efficient.
    /// </summary>
    public enum LogEventLevel
    {
        /// <summary>
        /// Critical should be used when something critically wrong has happened.
        /// </summary>
        Critical = 1,
        /// <summary>
        /// These values are spread out but are not powers of two; the gaps leave room for more
        /// levels between them. Only the higher values, Warning and up, are single bits.
        /// </summary>
        Error = 4,
        Information = 6,
        /// <summary>
        /// Normal should be the default for most log data and should not be minimized.
        /// </summary>
        Normal = 8,
        Warning = 16,
        /// <summary>
        /// Verbose should be used for less important messages that is possibly only for a few users or in a very specific
        /// scenario.
        /// </summary>
        Verbose = 64,
        /// <summary>
        /// VeryVerbose should be used for even less important messages that is possibly only for a few users or in a very specific
        /// scenario.
        /// </summary>
        VeryVerbose = 128
    }
}
