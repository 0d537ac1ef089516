namespace IFCApplication
{
    /// <summary>
    /// Represents the M96 adaptor
    /// </summary>
    public class M96Adaptor : PlateAdaptor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public M96Adaptor()
            : base()
        {
            /// Add the ports
            ports.Add(new PlateAdaptorPort("Port1", "plate_Sample"));
            ports.Add(new PlateAdaptorPort("Port2", "plate_Reagent"));
            // Inputs Accu3 and Accu4 drive outputs plate_Accu1 and plate_Accu2, unlike the M48
            // adaptor, where Accu1 and Accu2 do.
            ports.Add(new PlateAdaptorPort("Accu3", "plate_Accu1"));
            ports.Add(new PlateAdaptorPort("Accu4", "plate_Accu2"));

            /// Add the barcode prefixes supported
            barcodePrefixes.Add("138");
            // Several prefixes may match this adaptor; order matters only to code that searches
            // the list.
            barcodePrefixes.Add("136");
            barcodePrefixes.Add("888");
        }
    }
}
