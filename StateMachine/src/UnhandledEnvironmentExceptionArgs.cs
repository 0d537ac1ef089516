/*
 * Carries an environment's exception; the executor's subscriber ignores it and queues an
 * UnhandledExceptionEvent.
 */
using System;

namespace StateMachine
{
    public class UnhandledEnvironmentExceptionArgs : EventArgs
    {
        Exception exception;

        public Exception Exception
        {
            get { return exception; }
        }

        public UnhandledEnvironmentExceptionArgs(Exception ex)
        {
            exception = ex;
        }
    }
}
