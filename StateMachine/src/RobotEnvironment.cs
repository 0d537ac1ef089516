/*
 * An AsynchronousEnvironment that adds nothing beyond its command thread.
 */
namespace StateMachine
{
    public class RobotEnvironment : AsynchronousEnvironment
    {
        public RobotEnvironment()
        {

        }
    }
}
