/*
 * Two-way registry between message classes and the text prefix that opens each message's wire
 * form. It is filled for eight message types when the class is first used. Senders look up a
 * prefix by type when building Content, and receivers call GetType on raw text to learn which
 * Parse to call.
 */
using System;
using System.Collections.Generic;

namespace IFCApplication
{
    public static class UDPMessagePrefixes
    {
        static Dictionary<Type, string> typesToPrefixes = new Dictionary<Type, string>() ;
        static Dictionary<string, Type> prefixesToTypes = new Dictionary<string, Type>();

        static UDPMessagePrefixes()
        {
            AddUDPMessage(typeof(UDPDiscoveryRequestMessage), "WHAT7UPFLUID7");
            AddUDPMessage(typeof(UDPDiscoveryResponseMessage), "YOMANFLUID7");
            AddUDPMessage(typeof(UDPPresenceMessage), "STAYIN7ALIVE");
            AddUDPMessage(typeof(UDPExecuteMessage), "EXE7DUDE");
            AddUDPMessage(typeof(UDPLockRequestMessage), "LOVE3ME");
            AddUDPMessage(typeof(UDPLockReleaseMessage), "NOMORE3LOVE");
            AddUDPMessage(typeof(UDPLockReleasedMessage), "BREAK7UP");
            AddUDPMessage(typeof(UDPLockAcquiredMessage), "LOVE3YOU");            
        }

        /// <summary>
        /// Both maps must stay one-to-one; a repeated type or prefix makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public static void AddUDPMessage(Type type, string prefix)
        {
            typesToPrefixes.Add(type, prefix);
            prefixesToTypes.Add(prefix, type);
        }

        public static string GetPrefix(Type type)
        {
            // An unregistered type throws KeyNotFoundException.
            return typesToPrefixes[type];
        }

        public static Type GetType(string data)
        {
            // The prefix is the text before the first ';'. Text with no ';', text starting with
            // ';', or an unknown prefix gives null instead of throwing.
            int order = data.IndexOf(';');
            if (order > 0)
            {
                string prefix = data.Substring(0, order);
                Type t = null;
                if (prefixesToTypes.TryGetValue(prefix, out t))
                    return t;
            }
            return null;
        }
	
    }
}
