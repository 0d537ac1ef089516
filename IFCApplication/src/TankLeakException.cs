/*
 * An exception type with no members of its own; it only passes a message and an optional inner
 * exception to Exception.
 */
using System;

namespace IFCApplication
{
    public class TankLeakException : Exception
    {
        public TankLeakException(string message)
            : this(message, null)
        {
        }

        public TankLeakException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
