using System;
using System.Windows.Forms;
using Automation;
using StateMachine;

namespace IFCApplication
{
  /// <summary>
  /// Holds one named script parameter with an untyped current value and default.
  /// </summary>
  public class ScriptParameter
  {
    private string name;
    private object _value;
    private object _defaultValue;
    private Type type;
    private bool isRequired;

    /// <summary>
    /// The name of the parameter.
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
    /// The value fo the parameter.
    /// </summary>
    public object Value
    {
      get
      {
        return this._value;
      }
      // Nothing checks the value against Type.
      set
      {
        this._value = value;
      }
    }

    /// <summary>
    /// The default value of the parameter.
    /// </summary>
    public object DefaultValue
    {
      get
      {
        return this._defaultValue;
      }
      // Kept separate from Value. Nothing here copies one into the other.
      set
      {
        this._defaultValue = value;
      }
    }

    /// <summary>
    /// The type of the parameter.
    /// </summary>
    public Type Type
    {
      get
      {
        return this.type;
      }
      set
      {
        this.type = value;
      }
    }

    /// <summary>
    /// Determines if a parameter is required to run the script.
    /// </summary>
    public bool IsRequired
    {
      get
      {
        return this.isRequired;
      }
      set
      {
        this.isRequired = value;
      }
    }
  }
}
