/*
 * Takes an AppContext and exposes estimated script and step end times and the last instruction
 * error location. Init and Estimate are empty, so the times read DateTime.MinValue and the
 * location reads null.
 */
using System;

using ScriptEngine;
using ScriptEngine.Syntax;

using IFCInterface;

using CAppMsg;

namespace IFCApplication
{
  public class ScriptTimeEstimator
  {
    public ScriptTimeEstimator(AppContext ctx)
    {
    }

    public DateTime EstimatedScriptEndTime { get {return default(System.DateTime);} }
    public DateTime EstimatedStepEndTime { get {return default(System.DateTime);} }
    public string LastInstructionErrorLocation { get {return default(System.String);} }

    public void Init()
    {
    }

    public void Estimate()
    {
    }
  }
}
