using System;

namespace StateMachine
{
    /// <summary>
    /// These commands run in the Robot (Asynchronous) Environment
    /// </summary>
    public class RobotCommand : Command
    {
    }
}
