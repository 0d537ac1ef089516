/*
 * A script's name, description, hidden flag, author, display order, parameters, chip prefixes,
 * dates, file name and pause flag, all write-only except Parameters, which returns null.
 * ScriptManager fills these from the file and its // header lines.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace IFCApplication
{
  public class Script
  {
    public Script()
    {
    }

    public Script(string fileName)
    {
    }

    public string Name { set {} }
    public string Description { set {} }
    public bool Hidden { set {} }
    public string Author { set {} }
		public int DisplayOrder { set {} }

    public List<ScriptParameter> Parameters { get {return default(System.Collections.Generic.List<IFCApplication.ScriptParameter>);} }

		public List<int> ChipPrefixes { set {} }

    public DateTime ModifiedDateTime { set {} }
    public DateTime CreatedDateTime { set {} }

    public string FileName { set {} }

    public bool PauseDisabled { set {} }
  }
}
