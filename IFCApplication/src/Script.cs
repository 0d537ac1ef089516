/*
 * Data holder for one script: its name, description, author, visibility, sort position,
 * parameters, file name, timestamps, pause flag, and the chip prefixes it applies to. Only the
 * constructor that takes a name stamps ModifiedDateTime with the current time. The parameterless
 * constructor leaves both dates at DateTime's default value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Automation;
using StateMachine;

namespace IFCApplication
{
  public class Script
  {
    private string name;
    private string description;
    /// <summary>
    /// SelectSlavesScriptPage lists hidden scripts only to technical support users.
    /// </summary>
    private bool hidden = false;
    private string author;
    /// <summary>
    /// When an RFID reader is configured, the selection page also compares this value with the
    /// chip's script index.
    /// </summary>
    private int displayOrder = 1000; // Default 0X3E8
    private List<ScriptParameter> parameters = new List<ScriptParameter>();
    /// <summary>
    /// An empty list means the selection page does not filter this script by barcode prefix.
    /// </summary>
    private List<int> chipPrefixes = new List<int>();
    private DateTime modifiedDateTime;
    private DateTime createdDateTime;
    private string fileName;
    private bool pauseDisabled = false;

    /// <summary>
    /// The name of the script.
    /// </summary>
    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        name = value;
      }
    }

    /// <summary>
    /// The description for the script.
    /// </summary>
    public string Description
    {
      get
      {
        return description;
      }
      set
      {
        description = value;
      }
    }

    /// <summary>
    /// Whether or not the script is Hidden from the user
    /// </summary>
    public bool Hidden
    {
      get
      {
        return hidden;
      }
      set
      {
        hidden = value;
      }
    }

    /// <summary>
    /// The Author for the Script.
    /// </summary>
    public string Author
    {
      get
      {
        return author;
      }
      set
      {
        author = value;
      }
    }

    /// <summary>
    /// The display order for the script.
    /// </summary>
    public int DisplayOrder
    {
      get
      {
        return displayOrder;
      }
      set
      {
        displayOrder = value;
      }
    }

    /// <summary>
    /// The parameters that section will use.
    /// </summary>
    public List<ScriptParameter> Parameters
    {
      // There is no setter, so callers change parameters through the returned list, which cannot
      // be replaced.
      get
      {
        return this.parameters;
      }
    }

    public List<int> ChipPrefixes
    {
      get
      {
        return chipPrefixes;
      }
      set
      {
        chipPrefixes = value;
      }
    }

    public DateTime ModifiedDateTime
    {
      get
      {
        return modifiedDateTime;
      }
      set
      {
        modifiedDateTime = value;
      }
    }

    public DateTime CreatedDateTime
    {
      get
      {
        return createdDateTime;
      }
      set
      {
        createdDateTime = value;
      }
    }

    public string FileName
    {
      get
      {
        return fileName;
      }
      set
      {
        fileName = value;
      }
    }

    public bool PauseDisabled
    {
      get
      {
        return pauseDisabled;
      }
      set
      {
        pauseDisabled = value;
      }
    }

    public Script()
    {
    }

    public Script(string name)
    {
      this.name = name;

      // CreatedDateTime is not set here and keeps its default value.
      ModifiedDateTime = DateTime.Now;
    }
  }
}
