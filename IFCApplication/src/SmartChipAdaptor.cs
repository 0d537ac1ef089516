namespace IFCApplication
{
    /// <summary>
    /// Represents the Smart Chip adaptor
    /// </summary>
    public class SmartChipAdaptor : PlateAdaptor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SmartChipAdaptor() : base()
        {
            /// Add the ports
            ports.Add(new PlateAdaptorPort("Port1", "plate_Sample"));
            // Each pair maps a scripting input to a plate output; SetPressure finds ports by the
            // first name, GetPressure by the second.
            ports.Add(new PlateAdaptorPort("Port2", "plate_Reagent"));
            ports.Add(new PlateAdaptorPort("Accu1", "plate_Latch"));
            ports.Add(new PlateAdaptorPort("Accu3", "plate_Interface"));
            // Accu2 has no port on this adaptor, so setting its pressure has no effect here.
            ports.Add(new PlateAdaptorPort("Accu4", "plate_Containment"));

            /// Add the barcode prefixes supported
            barcodePrefixes.Add("555");
        }
    }
}
