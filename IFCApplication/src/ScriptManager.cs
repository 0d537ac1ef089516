using System;
using System.Collections.Generic;
using System.IO;

namespace IFCApplication
{
  /// <summary>
  /// Script catalogue. WasUpdated marks changes, and thumbdrive copy is supported in both
  /// directions.
  /// </summary>
  /// <remarks>
  /// A script is a file of PathManager.ScriptPath named after it: name.txt, or name.txx when
  /// encoded (the script engine reads a .txx itself, in place of the .txt of the same name). Both
  /// files of a name are one script, and are copied, renamed and deleted together. The headers
  /// are read from the leading // comment lines of the .txt (see ReadHeaders).
  /// </remarks>
  public class ScriptManager
  {
    static readonly string[] extensions = { ".txt", ".txx" };
    List<Script> scripts = new List<Script>();

    public ScriptManager()
    {
    }

    public List<Script> Scripts { get {return scripts;} }
    bool wasUpdated;
    public bool WasUpdated { get { return wasUpdated; } set { wasUpdated = value; } }

    public void Load()
    {
      if (!Directory.Exists(PathManager.ScriptPath))
        Directory.CreateDirectory(PathManager.ScriptPath);
      scripts.Clear();
      scripts.AddRange(ReadScripts(PathManager.ScriptPath));
      SortScriptsByDisplayOrder();
      wasUpdated = true;
    }

		/// <summary>
		/// By DisplayOrder, then by name.
		/// </summary>
		public void SortScriptsByDisplayOrder()
		{
			scripts.Sort(delegate(Script a, Script b)
			{
				if (a.DisplayOrder != b.DisplayOrder)
					return a.DisplayOrder.CompareTo(b.DisplayOrder);
				return String.Compare(a.Name, b.Name, true);
			});
		}

    /// <summary>
    /// Takes in a script whose file was written: its headers are read again and it replaces the
    /// script of the same name, if any.
    /// </summary>
    public void UpdateScript(Script script)
    {
      ReadHeaders(script);
      Script old = Find(scripts, script.Name);
      if (old != null)
        scripts.Remove(old);
      scripts.Add(script);
      SortScriptsByDisplayOrder();
      wasUpdated = true;
    }

    /// <summary>
    /// Reads the headers from the leading comment lines of the script's .txt file, one per line:
    /// "// Key: value". The keys (any case) are Description (repeated, one line each), Author,
    /// DisplayOrder (a number), Hidden and PauseDisabled (true or false), ChipPrefixes (numbers
    /// separated by commas) and Parameter (a parameter name, repeated). Other comments, and
    /// values that do not read, are skipped; reading stops at the first line that is not a
    /// comment or blank. A script missing a header keeps its default.
    /// </summary>
    public void ReadHeaders(Script script)
    {
      script.Description = null;
      script.Author = null;
      script.DisplayOrder = 1000;
      script.Hidden = false;
      script.PauseDisabled = false;
      script.ChipPrefixes = new List<int>();
      script.Parameters.Clear();

      string file = Path.ChangeExtension(script.FileName, ".txt");
      if (!File.Exists(file))
        return;
      foreach (string fileLine in File.ReadAllLines(file))
      {
        string line = fileLine.Trim();
        if (line.Length == 0)
          continue;
        if (!line.StartsWith("//"))
          break;
        int colon = line.IndexOf(':');
        if (colon < 0)
          continue;
        string key = line.Substring(2, colon - 2).Trim().ToLowerInvariant();
        string value = line.Substring(colon + 1).Trim();
        int number;
        bool flag;
        if (key == "description")
          script.Description = script.Description == null ? value : script.Description + "\n" + value;
        else if (key == "author")
          script.Author = value;
        else if (key == "displayorder" && Int32.TryParse(value, out number))
          script.DisplayOrder = number;
        else if (key == "hidden" && Boolean.TryParse(value, out flag))
          script.Hidden = flag;
        else if (key == "pausedisabled" && Boolean.TryParse(value, out flag))
          script.PauseDisabled = flag;
        else if (key == "chipprefixes")
        {
          foreach (string prefix in value.Split(','))
          {
            if (Int32.TryParse(prefix.Trim(), out number))
              script.ChipPrefixes.Add(number);
          }
        }
        else if (key == "parameter" && value.Length > 0)
        {
          ScriptParameter parameter = new ScriptParameter();
          parameter.Name = value;
          script.Parameters.Add(parameter);
        }
      }
    }

    /// <summary>
    /// Adds (or replaces) a script from another folder, the USB key's: its files are copied in.
    /// </summary>
    public void AddScript(Script script)
    {
      UpdateScript(CopyScript(script, PathManager.ScriptPath));
    }

    public void DeleteScript(Script script)
    {
      foreach (string extension in extensions)
      {
        string file = Path.ChangeExtension(script.FileName, extension);
        if (File.Exists(file))
          File.Delete(file);
      }
      scripts.Remove(script);
      wasUpdated = true;
    }

    public void RenameScript(Script script, string newName)
    {
      newName = newName.Trim();
      string newFileName = Path.Combine(Path.GetDirectoryName(script.FileName), newName + Path.GetExtension(script.FileName));
      foreach (string extension in extensions)
      {
        string file = Path.ChangeExtension(script.FileName, extension);
        if (File.Exists(file))
          File.Move(file, Path.ChangeExtension(newFileName, extension));
      }
      script.Name = newName;
      script.FileName = newFileName;
      SortScriptsByDisplayOrder();
      wasUpdated = true;
    }

    public void CopyScriptFromThumbdrive(Script script)
    {
      AddScript(script);
    }

    /// <summary>
    /// Copies the script into the USB key's Scripts folder, made when missing; without the key
    /// in, throws rather than make the folder on the instrument's own disk.
    /// </summary>
    public void CopyScriptOnThumbdrive(Script script)
    {
      if (!SearchOnlyForThumbdrive())
        throw new IOException("The USB key is not inserted");
      if (!Directory.Exists(PathManager.USBKeyScriptPath))
        Directory.CreateDirectory(PathManager.USBKeyScriptPath);
      CopyScript(script, PathManager.USBKeyScriptPath);
    }

    /// <summary>
    /// True when the USB key is in.
    /// </summary>
    public bool SearchOnlyForThumbdrive()
    {
      return Directory.Exists(PathManager.USBKeyPath);
    }

    /// <summary>
    /// True when the USB key is in with a Scripts folder.
    /// </summary>
    public bool SearchForThumbdrive()
    {
      return Directory.Exists(PathManager.USBKeyScriptPath);
    }

    /// <summary>
    /// The scripts of the USB key's Scripts folder (none when it has no such folder), or null when
    /// the key is missing or cannot be read.
    /// </summary>
    public List<Script> SearchForScriptsOnThumbdrive()
    {
      try
      {
        if (!SearchOnlyForThumbdrive())
          return null;
        if (!SearchForThumbdrive())
          return new List<Script>();
        return ReadScripts(PathManager.USBKeyScriptPath);
      }
      catch (Exception)
      {
        return null;
      }
    }

    public bool WillOverwrite(Script script)
    {
      return Find(scripts, script.Name) != null;
    }

    public bool WillOverwriteOnThumbdrive(Script script)
    {
      foreach (string extension in extensions)
      {
        if (File.Exists(Path.Combine(PathManager.USBKeyScriptPath, script.Name + extension)))
          return true;
      }
      return false;
    }

    /// <summary>
    /// The script of that name (trimmed, ignoring case, as the instrument's file names), or null.
    /// </summary>
    static Script Find(List<Script> list, string name)
    {
      return list.Find(delegate(Script s) { return String.Compare(s.Name.Trim(), name.Trim(), true) == 0; });
    }

    /// <summary>
    /// One script per name of a folder's .txt and .txx files, dated by its file, headers read.
    /// </summary>
    List<Script> ReadScripts(string folder)
    {
      List<Script> list = new List<Script>();
      foreach (string path in Directory.GetFiles(folder))
      {
        string name = Path.GetFileNameWithoutExtension(path);
        if (Array.IndexOf(extensions, Path.GetExtension(path).ToLowerInvariant()) < 0 || Find(list, name) != null)
          continue;
        Script script = new Script();
        script.Name = name;
        script.FileName = Path.Combine(folder, name + ".txt");
        if (!File.Exists(script.FileName))
          script.FileName = Path.ChangeExtension(script.FileName, ".txx");
        script.CreatedDateTime = File.GetCreationTime(script.FileName);
        script.ModifiedDateTime = File.GetLastWriteTime(script.FileName);
        ReadHeaders(script);
        list.Add(script);
      }
      return list;
    }

    /// <summary>
    /// Copies the script's files into a folder, where a file of its name that it lacks is removed
    /// (the engine would run a .txx left beside a new .txt), and returns the copy.
    /// </summary>
    Script CopyScript(Script script, string folder)
    {
      Script copy = new Script();
      copy.Name = script.Name;
      copy.FileName = Path.Combine(folder, Path.GetFileName(script.FileName));
      foreach (string extension in extensions)
      {
        string source = Path.ChangeExtension(script.FileName, extension);
        string target = Path.ChangeExtension(copy.FileName, extension);
        if (File.Exists(source))
          File.Copy(source, target, true);
        else if (File.Exists(target))
          File.Delete(target);
      }
      copy.CreatedDateTime = File.GetCreationTime(copy.FileName);
      copy.ModifiedDateTime = File.GetLastWriteTime(copy.FileName);
      return copy;
    }
  }
}
