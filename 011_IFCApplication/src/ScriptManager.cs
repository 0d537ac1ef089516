using System;
using System.Collections.Generic;

namespace IFCApplication
{
  /// <summary>
  /// Script catalogue. WasUpdated marks changes, and thumbdrive copy is supported in both
  /// directions.
  /// </summary>
  public class ScriptManager
  {
    public ScriptManager()
    {
    }

    public List<Script> Scripts { get {return default(System.Collections.Generic.List<IFCApplication.Script>);} }
    bool wasUpdated;
    public bool WasUpdated { get { return wasUpdated; } set { wasUpdated = value; } }

    public void Load()
    {
    }

		public void SortScriptsByDisplayOrder()
		{
		}

    public void UpdateScript(Script script)
    {
    }

    public void ReadHeaders(Script script)
    {
    }

    public void AddScript(Script script)
    {
    }

    public void DeleteScript(Script script)
    {
    }

    public void RenameScript(Script script, string newName)
    {
    }

    public void CopyScriptFromThumbdrive(Script script)
    {
    }

    public void CopyScriptOnThumbdrive(Script script)
    {
    }

    public bool SearchOnlyForThumbdrive()
    {
      throw new NotImplementedException();
    }

    public bool SearchForThumbdrive()
    {
      throw new NotImplementedException();
    }

    public List<Script> SearchForScriptsOnThumbdrive()
    {
      throw new NotImplementedException();
    }

    public bool WillOverwrite(Script script)
    {
      throw new NotImplementedException();
    }

    public bool WillOverwriteOnThumbdrive(Script script)
    {
      throw new NotImplementedException();
    }
  }
}
