/*
 * Plain data classes that Log.LoadConfiguration and Log.SaveConfiguration read and write as XML
 * through XmlSerializer, plus the event argument types that Log.DoProcessConfiguration passes to
 * its handlers while expanding writer configuration values.
 */
using System;
using System.Collections.Generic;

namespace Logger
{
	public class ProcessConfigurationArgs : EventArgs
	{
		private ConfigurationDictionary configuration;
		public ConfigurationDictionary Configuration
		{
			get { return configuration; }
			set { configuration = value; }
		}
		
		/// <summary>
		/// Left null by DoProcessConfiguration; a handler that sets it replaces the whole
		/// configuration before tags are expanded, and null keeps the original.
		/// </summary>
		private ConfigurationDictionary processedConfiguration;
		public ConfigurationDictionary ProcessedConfiguration
		{
			get { return processedConfiguration; }
			set { processedConfiguration = value; }
		}
	}

	public class ProcessConfigurationTagArgs : EventArgs
	{
		private string key;
		public string Key
		{
			get { return key; }
			set { key = value; }
		}
		
		private string tag;
		public string Tag
		{
			get { return tag; }
			set { tag = value; }
		}
		
		private string format;
		public string Format
		{
			get { return format; }
			set { format = value; }
		}
		
		/// <summary>
		/// A non-null value set by a handler replaces the tag in the configuration value; null lets
		/// the built-in tags be tried.
		/// </summary>
		private string tagValue;
		public string TagValue
		{
			get { return tagValue; }
			set { tagValue = value; }
		}
		
		/// <summary>
		/// Case-insensitive, though DoProcessConfiguration already trims and lowercases the tag, so
		/// "Date" and "date" both match.
		/// </summary>
		public bool Match(string tagName)
		{
			return String.Compare(tagName, tag, true) == 0;
		}
	}

	public class LogContextConfiguration
	{
		public string Name;
		/// <summary>
		/// On load "*" becomes LogThreadID.Any and any other string a named id with ID -1.
		/// </summary>
		public List<string> ThreadActivations = new List<string>();
	}
	
	public class LogConfiguration
	{
		/// <summary>
		/// Parsed case-insensitively into LogEventLevel; an unknown name makes Enum.Parse throw.
		/// </summary>
		public string Level;
		public bool GenerateSourceInfo = false;
		public List<LogContextConfiguration> Contexts = new List<LogContextConfiguration>();
		public List<LogWriterConfiguration> Writers = new List<LogWriterConfiguration>();
	}
	
	public class LogWriterConfiguration
	{
		/// <summary>
		/// Resolved with Type.GetType; if it cannot be found, or the type lacks a parameterless
		/// constructor, LoadConfiguration throws ArgumentException.
		/// </summary>
		public string WriterType;
		public LogEventLevel Level;
		public LogWriterConfigurationTrigger ConfigurationTrigger;
		public ConfigurationDictionary Configurations;
		public List<LogActivationConfiguration> ActivationSections = new List<LogActivationConfiguration>();
		public List<string> ThreadActivations = new List<string>();
	}
	
	public class LogActivationConfiguration
	{
		public string Name;
	}
}
