/*
 * Central table of file-system locations and the registry root, exposed as static read-only
 * properties. Most of them join a fixed relative folder or file onto the root with Path.Combine.
 * The USB key paths, the export log folder name and the registry root are returned as they are,
 * not under the root.
 */
using System.IO;

namespace IFCApplication
{
  public class PathManager
  {
    private static string rootPath = "\\Hard Disk\\IFC";
    /// <summary>
    /// The relative folders end in a backslash, so combined paths end with a separator: ScriptPath
    /// yields "\Hard Disk\IFC\Scripts\".
    /// </summary>
    private static string scriptPath = "Scripts\\";
    private static string scriptLibraryPath = "Scripts\\Library\\";
    /// <summary>
    /// The USB key paths are absolute, and the second one has no trailing separator, unlike the
    /// folders under the root.
    /// </summary>
    private static string usbKeyPath = "\\Hard Disk2";
    private static string usbKeyScriptPath = "\\Hard Disk2\\Scripts";
    private static string userPath = "Users\\";
    private static string logPath = "Log\\";
    private static string bitmapPath = "Bitmaps\\";

    public static string RootPath
    {
      get
      {
        return PathManager.rootPath;
      }
    }

    public static string ScriptPath
    {
      get
      {
        return Path.Combine(PathManager.rootPath, PathManager.scriptPath);
      }
    }

    public static string ScriptLibraryPath
    {
      get
      {
        return Path.Combine(PathManager.rootPath, PathManager.scriptLibraryPath);
      }
    }

    public static string USBKeyPath
    {
      get
      {
        return usbKeyPath;
      }
    }

    public static string USBKeyScriptPath
    {
      get
      {
        return usbKeyScriptPath;
      }
    }

    public static string UserPath
    {
      get
      {
        return Path.Combine(PathManager.rootPath, PathManager.userPath);
      }
    }

    public static string LogPath
    {
      get
      {
        return Path.Combine(PathManager.rootPath, PathManager.logPath);
      }
    }

    public static string ExportLogPath
    {
      get
      {
        // A bare folder name, not combined with any root here; the caller decides where it goes.
        return "IFC_Controller_Logs";
      }
    }

    public static string BitmapPath
    {
      get
      {
        return Path.Combine(PathManager.rootPath, PathManager.bitmapPath);
      }
    }

    public static string HardwareConfigurationFile
    {
      get
      {
        return Path.Combine(PathManager.rootPath, @"Configuration\HardwareConfig.xml");
      }
    }

    public static string SoftwareConfigurationFile
    {
      get
      {
        return Path.Combine(PathManager.rootPath, @"Configuration\SoftwareConfig.xml");
      }
    }

    public static string NetworkConfigurationFile
    {
      get
      {
        return Path.Combine(PathManager.rootPath, @"Configuration\NetworkConfig.xml");
      }
    }

    public static string GroupMembershipConfigurationFile
    {
      get
      {
        return Path.Combine(PathManager.rootPath, @"Configuration\GroupConfig.xml");
      }
    }

    public static string CalibrationConfigurationFile
    {
      get
      {
        // The %BOARDSERIAL% token is returned unreplaced; no substitution happens in this class.
        return Path.Combine(PathManager.rootPath, @"Configuration\HardwareCalibration_%BOARDSERIAL%.xml");
      }
    }

    public static string DefaultCalibrationConfigurationFile
    {
      get
      {
        return Path.Combine(PathManager.rootPath, @"Configuration\DefaultHardwareCalibrationConfig.xml");
      }
    }

    public static string RegistryRoot
    {
      get
      {
        // This is a registry key path, not a file-system path.
        return @"HKEY_LOCAL_MACHINE\SOFTWARE\Pelmemex\IFCApplication";
      }
    }
  }
}
