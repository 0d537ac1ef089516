namespace IFCApplication
{
    /// <summary>
    /// Represents the M48 adaptor
    /// </summary>
    public class M48Adaptor : PlateAdaptor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public M48Adaptor()
            : base()
        {
            /// Add the ports
            ports.Add(new PlateAdaptorPort("Port1", "plate_Sample"));
            ports.Add(new PlateAdaptorPort("Port2", "plate_Reagent"));
            // Accu3 and Accu4 have no port here, so pressures set for them are dropped.
            ports.Add(new PlateAdaptorPort("Accu1", "plate_Accu1"));
            ports.Add(new PlateAdaptorPort("Accu2", "plate_Accu2"));

            /// Add the barcode prefixes supported
            barcodePrefixes.Add("113");
        }
    }

}
