// Stand-in for the instrument's digital I/O lines (IFCInterface.DIO: board reset, barcode reader
// power and light) and its barcode reader on a serial port (IFCInterface.BarcodeReader): simulated
// devices with only the members IFCController calls.
using System;
using System.Collections.Generic;

namespace IFCInterface
{
    public class DIO
    {
        private bool isOpen;
        private Dictionary<int, bool> lines = new Dictionary<int, bool>();

        public void Open() { isOpen = true; }
        public void Close() { isOpen = false; }

        public void SetOutput(int line, bool value)
        {
            if (!isOpen)
                throw new DIOException("Digital I/O is not open");
            lines[line] = value;
        }
    }

    /// <summary>Reads the label of the chip on the tray (a supported chip type followed by its number), or null without one.</summary>
    public class BarcodeReader
    {
        private bool isOpen;
        private string barcode;     // the last read, until discarded
        /// <summary>Set by a test: the reader reads no label, as when a chip's label cannot be read.</summary>
        public static bool ReadsNothing;

        public BarcodeReader(HardwareConfiguration config)
        {
        }

        public void Open() { isOpen = true; }
        public void Close() { isOpen = false; }

        /// <summary>Drops the last read, so the next GetBarcode reads the chip now on the tray.</summary>
        public void DiscardBarcode() { barcode = null; }

        public string GetBarcode()
        {
            if (!isOpen)
                throw new InvalidOperationException("Barcode reader is not open");
            if (ReadsNothing)
                return null;
            if (barcode == null)
                barcode = IFCBoard.ChipOnTray;
            return barcode;
        }
    }
}
