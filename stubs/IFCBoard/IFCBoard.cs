// Stand-in for the instrument board (serial port), its digital I/O and the barcode reader, the
// devices IFCController drives. So far only the members IFCController calls are declared, so that
// the main program compiles; each throws NotImplementedException until the simulated board is
// written (the issue "The real controller path runs on a simulated board"). The simulation mode
// of the main program (IFCSimulation) does not use them.
using System;
using System.Collections.Generic;

namespace IFCInterface
{
    public class Message
    {
        public string Name;
    }

    public class MessageEventArgs : EventArgs
    {
        public Message Message;
    }

    public class MessageParameter
    {
    }

    public class DecimalParameter : MessageParameter
    {
        public decimal Value;
        public DecimalParameter(decimal value) { Value = value; }
    }

    public class IntParameter : MessageParameter
    {
        public int Value;
        public IntParameter(int value) { Value = value; }
    }

    public class CharParameter : MessageParameter
    {
        public char Value;
        public CharParameter(char value) { Value = value; }
    }

    public class IFCBoard
    {
        public event EventHandler<MessageEventArgs> MessageReceived;
        public event EventHandler InvalidMessageReceived;

        public IFCBoard(HardwareConfiguration config) { throw new NotImplementedException(); }
        public void Open() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public void SetEchoMode(bool echo) { throw new NotImplementedException(); }
        public void VerifyEcho() { throw new NotImplementedException(); }
        public ushort ReadMagicNumber() { throw new NotImplementedException(); }
        public string ReadBoardSerialNumber() { throw new NotImplementedException(); }
        public int LoadStreamFromEEPROM(byte[] buffer) { throw new NotImplementedException(); }
        public int GetFirmwareVersionNumber() { throw new NotImplementedException(); }
        public void SetDigitalOuput(char port, int channel, bool value) { throw new NotImplementedException(); }
        public void EnableTask(string task, List<MessageParameter> parameters) { throw new NotImplementedException(); }
        public void SetAnalogOuput(int channel, decimal voltage) { throw new NotImplementedException(); }
        public decimal ReadAverageAnalogInput(int channel) { throw new NotImplementedException(); }
        public bool ReadDigitalInput(char port, int channel) { throw new NotImplementedException(); }
        public void SetHeaterTemperature(char port, int channel, decimal temperature) { throw new NotImplementedException(); }
        public PumpState GetPumpState() { throw new NotImplementedException(); }
    }

    public class DIO
    {
        public DIO() { throw new NotImplementedException(); }
        public void Open() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public void SetOutput(int line, bool value) { throw new NotImplementedException(); }
    }

    public class BarcodeReader
    {
        public BarcodeReader(HardwareConfiguration config) { throw new NotImplementedException(); }
        public void Open() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public void DiscardBarcode() { throw new NotImplementedException(); }
        public string GetBarcode() { throw new NotImplementedException(); }
    }
}
