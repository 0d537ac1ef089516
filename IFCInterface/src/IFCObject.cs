/*
 * Serializable data holders: a named, indexed base object, a calibrated variant that adds a
 * voltage range with a slope and an offset, and a pump that adds a timeout, a one-character port
 * and a channel.
 */
using System;

namespace IFCInterface
{
    [Serializable]
    public class IFCObject
    {
        protected string name;
        protected int index;

        public string Name { get { return name; } set { name = value; } }
        public int Index { get { return index; } set { index = value; } }
    }

    /// <summary>
    /// Only stores the four decimals; nothing here applies the slope or the offset to any value.
    /// </summary>
    [Serializable]
    public class CalibratedIFCObject : IFCObject
    {
        protected decimal minimumVoltage;
        protected decimal maximumVoltage;
        protected decimal slope;
        protected decimal offset;

        public decimal MinimumVoltage { get { return minimumVoltage; } set { minimumVoltage = value; } }
        public decimal MaximumVoltage { get { return maximumVoltage; } set { maximumVoltage = value; } }
        public decimal Slope { get { return slope; } set { slope = value; } }
        public decimal Offset { get { return offset; } set { offset = value; } }
    }

    /// <summary>
    /// Only the three fields declared here are added to the inherited name and index.
    /// </summary>
    [Serializable]
    public class Pump : IFCObject
    {
        private int timeout;
        private char port;
        private int channel;

        public int Timeout { get { return timeout; } set { timeout = value; } }

        public char Port
        {
            get { return port; }
            set { port = value; }
        }

        public int Channel
        {
            get { return channel; }
            set { channel = value; }
        }
    }
}
