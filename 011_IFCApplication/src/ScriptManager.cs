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
    public bool WasUpdated { set {} }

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
  }
}
