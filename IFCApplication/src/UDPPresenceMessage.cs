/*
 * Status report a device sends about itself: network name, chip and interface plate presence,
 * status, chip barcode, an optional script index, the last error, and optional script start and
 * end times. The four constructors write four argument layouts of 6, 8, 7 and 9 '|'-separated
 * fields. Parse reads the layouts without a script index and Parse_Ex the layouts with one, so the
 * receiver must use the parser that matches the sender's constructor. Text fields are escaped;
 * booleans, status and times are written as plain values.
 */
using System;

namespace IFCApplication
{
    public class UDPPresenceMessage : UDPRequestMessage
    {
        string networkName;
        bool isChipPresent;
        bool isInterfacePlatePresent;
        /// <summary>
        /// Can be set locally, but neither parser reads it and no constructor writes it into the
        /// argument text.
        /// </summary>
        bool isIdle;
        SlaveStatus status;
        string chipBarcode;
        string lastError;
        DateTime startTime;
        DateTime endTime;
        int scriptIndex;

        public string NetworkName
        {
            get { return networkName; }
            set { networkName = value; }
        }

        public bool IsChipPresent
        {
            get { return isChipPresent; }
            set { isChipPresent = value; }
        }

        public bool IsInterfacePlatePresent
        {
            get { return isInterfacePlatePresent; }
            set { isInterfacePlatePresent = value; }
        }

        public bool IsIdle
        {
            get { return isIdle; }
            set { isIdle = value; }
        }

        public SlaveStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public string ChipBarcode
        {
            get { return chipBarcode; }
            set { chipBarcode = value; }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public int ScriptIndex
        {
            get { return scriptIndex; }
            set { scriptIndex = value; }
        }

        /// <summary>
        /// Used by the parsers; every field keeps its default until it is filled from text.
        /// </summary>
        public UDPPresenceMessage()
            : base(null)
        {
        }

        public UDPPresenceMessage(string address, string name, bool hasChip, bool hasInterface, SlaveStatus status, string chipBarcode, string lastError)
            : base(address)
        {
            networkName = name;
            isChipPresent = hasChip;
            isInterfacePlatePresent = hasInterface;
            this.status = status;
            this.chipBarcode = chipBarcode;
            this.lastError = lastError;
            // Example: name Bay 1, chip present, no plate, status 2, barcode X9 and no error give
            // Bay 1|True|False|2|X9| with six parts. A null text field is written empty and parses
            // back as an empty string, not null.
            argumentContent = String.Format("{0}|{1}|{2}|{3}|{4}|{5}", Escape(name), hasChip, hasInterface, (int) status, Escape(chipBarcode), Escape(lastError));
        }

        public UDPPresenceMessage(string address, string name, bool hasChip, bool hasInterface, SlaveStatus status, string chipBarcode, string lastError, DateTime startTime, DateTime endTime)
            : base(address)
        {
            networkName = name;
            isChipPresent = hasChip;
            isInterfacePlatePresent = hasInterface;
            this.status = status;
            this.chipBarcode = chipBarcode;
            this.lastError = lastError;
            this.startTime = startTime;
            this.endTime = endTime;
            // Times travel as tick counts, so their DateTimeKind is lost and parsed times come
            // back Unspecified.
            argumentContent = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", Escape(name), hasChip, hasInterface, (int)status, Escape(chipBarcode), Escape(lastError), startTime.Ticks, endTime.Ticks);
        }

        public UDPPresenceMessage(string address, string name, bool hasChip, bool hasInterface, SlaveStatus status, string chipBarcode, int scriptIndex, string lastError)
            : base(address)
        {
            networkName = name;
            isChipPresent = hasChip;
            isInterfacePlatePresent = hasInterface;
            this.status = status;
            this.chipBarcode = chipBarcode;
            this.scriptIndex = scriptIndex;
            this.lastError = lastError;
            // The script index sits between barcode and error, which moves the error to index 6;
            // this layout and the next one need Parse_Ex.
            argumentContent = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}", Escape(name), hasChip, hasInterface, (int)status, Escape(chipBarcode), scriptIndex, Escape(lastError));
        }

        public UDPPresenceMessage(string address, string name, bool hasChip, bool hasInterface, SlaveStatus status, string chipBarcode, int scriptIndex, string lastError, DateTime startTime, DateTime endTime)
            : base(address)
        {
            networkName = name;
            isChipPresent = hasChip;
            isInterfacePlatePresent = hasInterface;
            this.status = status;
            this.chipBarcode = chipBarcode;
            this.scriptIndex = scriptIndex;
            this.lastError = lastError;
            this.startTime = startTime;
            this.endTime = endTime;
            argumentContent = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}", Escape(name), hasChip, hasInterface, (int)status, Escape(chipBarcode), scriptIndex, Escape(lastError), startTime.Ticks, endTime.Ticks);
        }

        public static UDPPresenceMessage Parse(string text)
        {
            UDPPresenceMessage msg = new UDPPresenceMessage();
            msg.ParseHeader(text);

            // Fields sit at fixed positions 0 to 5. Times are read only when exactly 8 parts
            // arrive; otherwise they keep their default values.
            string[] argsParts = msg.argumentContent.Split('|');
            msg.networkName = Unescape(argsParts[0]);
            // Boolean.Parse accepts the True and False that the constructors write, without regard
            // to case.
            msg.isChipPresent = Boolean.Parse(argsParts[1]);
            msg.isInterfacePlatePresent = Boolean.Parse(argsParts[2]);
            // The status travels as its number, and a number with no named member still casts
            // without error.
            msg.status = (SlaveStatus)Int32.Parse(argsParts[3]);
            msg.chipBarcode = Unescape(argsParts[4]);
            msg.lastError = Unescape(argsParts[5]);
            if (argsParts.Length == 8)
            {
                msg.startTime = new DateTime(long.Parse(argsParts[6]));
                msg.endTime = new DateTime(long.Parse(argsParts[7]));
            }
            return msg;
        }

        /// <summary>
        /// Works like Parse for the layouts that carry a script index: the index is at position 5,
        /// the error at 6, and times are read only when exactly 9 parts arrive. Fewer than 7 parts
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static UDPPresenceMessage Parse_Ex(string text)
        {
            UDPPresenceMessage msg = new UDPPresenceMessage();
            msg.ParseHeader(text);

            string[] argsParts = msg.argumentContent.Split('|');
            msg.networkName = Unescape(argsParts[0]);
            msg.isChipPresent = Boolean.Parse(argsParts[1]);
            msg.isInterfacePlatePresent = Boolean.Parse(argsParts[2]);
            msg.status = (SlaveStatus)Int32.Parse(argsParts[3]);
            msg.chipBarcode = Unescape(argsParts[4]);
            msg.scriptIndex = Int32.Parse(argsParts[5]);
            msg.lastError = Unescape(argsParts[6]);
            if (argsParts.Length == 9)
            {
                msg.startTime = new DateTime(long.Parse(argsParts[7]));
                msg.endTime = new DateTime(long.Parse(argsParts[8]));
            }
            return msg;
        }
    }
}
