/*
 * An asynchronous environment overriding OnUnhandledException, with Step, CheckPause, EstimateTime
 * and a write-only DisableProgressUpdate flag; all bodies are empty.
 */
using System;

using ScriptEngine;

using IFCInterface;

namespace IFCApplication
{
  public class ScriptEnvironment : StateMachine.AsynchronousEnvironment
  {
    public bool DisableProgressUpdate { set {} }

    public void Step()
    {
    }

    public void CheckPause()
    {
    }
    
    public override void OnUnhandledException(Exception ex)
    {
    }
    
    public void EstimateTime()
    {
    }
  }
}
