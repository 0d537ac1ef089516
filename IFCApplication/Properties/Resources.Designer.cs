namespace IFCApplication.Properties
{
    /// <summary>
    /// The program's own images (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("IFCApplication.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap topaz_32pix
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("topaz_32pix"); }
        }
    }
}
