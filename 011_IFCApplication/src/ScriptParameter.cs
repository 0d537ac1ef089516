/*
 * A parameter's name, value, default, type and required flag, all write-only;
 * ScriptManager.ReadHeaders sets only the name.
 */
using System;

namespace IFCApplication
{
  public class ScriptParameter
  {
    public ScriptParameter()
    {
    }

    public string Name { set {} }
    public object Value { set {} }
    public object DefaultValue { set {} }
    public Type Type { set {} }
    public bool IsRequired { set {} }
  }
}
