using System.Drawing.Imaging;


namespace IFCApplication
{
    /// <summary>
    /// Manages bitmaps used throughout the project
    /// Bitmaps are referred to via either a string (id)
    /// or an enum
    /// </summary>
    public class BitmapManager
    {
    }
}
