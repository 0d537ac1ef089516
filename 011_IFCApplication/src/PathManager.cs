/*
 * Static read-only properties that name the application's directories, configuration files, log
 * locations and registry root. There are no setters, so every location comes from a getter. As
 * written, each getter returns default(string), which is null, so any caller building a path from
 * one of them receives null.
 */
using System.Windows.Forms;
namespace IFCApplication
{
	/// <summary>
	/// Provides central location for modification and query of system directory structure.
	/// </summary>
	public class PathManager
	{
		/// <summary>
		/// Each of the other properties returns its own value rather than combining this root with
		/// a subfolder.
		/// </summary>
		public static string RootPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string ScriptPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string ScriptLibraryPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string USBKeyPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string USBKeyScriptPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string UserPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string LogPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string ExportLogPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string BitmapPath
		{
			get
			{
				return default(string);
			}
		}
		
		public static string HardwareConfigurationFile
		{
			get
			{
				return default(string);
			}
		}
		
		public static string SoftwareConfigurationFile
		{
			get
			{
				return default(string);
			}
		}
		
		public static string NetworkConfigurationFile
		{
			get
			{
				return default(string);
			}
		}
		
		public static string GroupMembershipConfigurationFile
		{
			get
			{
				return default(string);
			}
		}
		
		public static string CalibrationConfigurationFile
		{
			get
			{
				return default(string);
			}
		}
		
		public static string DefaultCalibrationConfigurationFile
		{
			get
			{
				return default(string);
			}
		}
		
		public static string RegistryRoot
		{
			get
			{
				return default(string);
			}
		}
	}
}
