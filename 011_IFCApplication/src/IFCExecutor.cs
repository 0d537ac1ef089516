/*
 * A StateMachine AsynchronousExecutor with read-only flags for ejected, idle, tank leak check and
 * readiness, plus current slave and script run statuses. All of these return defaults, so each
 * flag reads false. WireGroupModeGUI and ExecuteSlaveCommand are empty.
 */
using System;
using StateMachine;
using IFCInterface;

namespace IFCApplication
{
  public class IFCExecutor : AsynchronousExecutor
  {
    public bool IsEjected { get {return default(System.Boolean);} }

    public bool IsIdle { get {return default(System.Boolean);} }

    public SlaveStatus CurrentSlaveStatus { get {return default(IFCApplication.SlaveStatus);} }
    public ScriptRunStatus CurrentScriptRunStatus { get {return default(IFCApplication.ScriptRunStatus);} }

    public bool AllowForTankLeakCheck { get {return default(System.Boolean);} }

    public bool IsReadyForOperation { get {return default(System.Boolean);} }

    public void WireGroupModeGUI()
    {
    }
    
    public void ExecuteSlaveCommand(string command)
    {
    }
    
  }
}
