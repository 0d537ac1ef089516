/*
 * Exception type whose message always includes a fixed controller error text.
 */
using System;


namespace BraroNex
{
    public class IFCExceptions : Exception
    {
        private const string DefaultMessage = "IFC Controller error";

        public IFCExceptions() : base(DefaultMessage) { }

        /// <summary>
        /// Caller text comes first, so "timeout" gives "timeout - IFC Controller error".
        /// </summary>
        public IFCExceptions(string auxMessage) : base(string.Format("{0} - {1}", auxMessage, DefaultMessage)) { }
    }
}
