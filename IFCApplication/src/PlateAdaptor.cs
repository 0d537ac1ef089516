using System.Collections.Generic;

namespace IFCApplication
{
    /// <summary>
    /// Base class to represent a plate adaptor and its characteristics
    /// </summary>
    public class PlateAdaptor
    {
        /// <summary>
        /// List of prefixes to match to the barcode of a plate
        /// </summary>
        protected List<string> barcodePrefixes = new List<string>();

        /// <summary>
        /// List of available ports on this adaptor
        /// </summary>
        protected List<PlateAdaptorPort> ports = new List<PlateAdaptorPort>();

        /// <summary>
        /// Prefixes to match to the barcode of a plate
        /// </summary>
        public List<string> BarcodePrefixes
        {
            get { return barcodePrefixes; }
        }

        /// <summary>
        /// List of ports available for this adaptor
        /// </summary>
        public List<PlateAdaptorPort> Ports
        {
            get { return ports; }
        }

        /// <summary>
        /// Sets a given pressure to a specific port
        /// </summary>
        public void SetPressure(string input, decimal pressure)
        {
            // Input names match case-insensitively and only the first matching port is changed; an
            // unknown input is silently ignored.
            PlateAdaptorPort port = ports.Find(delegate(PlateAdaptorPort p) { return string.Compare(input, p.InputName, true) == 0; });
            if (port != null)
            {
                port.Pressure = pressure;
            }
        }

        /// <summary>
        /// Gets the pressure set to a specific port
        /// </summary>
        public decimal GetPressure(string output)
        {
            // Lookup is by output name, not input name, case-insensitive; the first match wins.
            PlateAdaptorPort port = ports.Find(delegate(PlateAdaptorPort p) { return string.Compare(output, p.OutputName, true) == 0; });
            if (port != null)
            {
                return port.Pressure;
            }
            // An unknown output reads as zero pressure, the same as a port that was never set.
            return 0;
        }
    }

    /// <summary>
    /// Represents a port on the plate adaptor and its characteristics
    /// </summary>
    public class PlateAdaptorPort
    {
        /// <summary>
        /// The pressure of this port
        /// </summary>
        private decimal pressure;

        /// <summary>
        /// The name of the input from the Scripting Namespace
        /// </summary>
        private string inputName;

        /// <summary>
        /// The name of the output from the Scripting Namespace
        /// </summary>
        private string outputName;

        /// <summary>
        /// The pressure of this port
        /// </summary>
        public decimal Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }

        /// <summary>
        /// The name of the input from the Scripting Namespace
        /// </summary>
        public string InputName
        {
            get { return inputName; }
            set { inputName = value; }
        }

        /// <summary>
        /// The name of the output from the Scripting Namespace
        /// </summary>
        public string OutputName
        {
            get { return outputName; }
            set { outputName = value; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PlateAdaptorPort(string input, string output)
        {
            inputName = input;
            outputName = output;
            // Every port starts at zero pressure until SetPressure assigns one.
            pressure = 0;
        }
    }
}
