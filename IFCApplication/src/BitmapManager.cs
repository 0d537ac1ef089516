/*
 * Loads numbered bitmaps from the bitmap folder by a name built from an optional prefix and an
 * index. Every result is kept in a static cache that all callers share. The folder is listed once,
 * on the first miss, and file names are then matched without regard to case.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;


namespace IFCApplication
{
  public class BitmapManager
  {
    /// <summary>
    /// Failed decodes are cached as null too, so a broken image file is not read again on later
    /// calls.
    /// </summary>
    static Dictionary<string, Bitmap> cache = new Dictionary<string, Bitmap>();
    /// <summary>
    /// files and fileNames are parallel arrays filled once, so bitmap files added to the folder
    /// afterwards are never seen.
    /// </summary>
    static string[] files;
    static string[] fileNames;

    public static Bitmap GetBitmap(string prefix, int index)
    {
      if (index <= 0 && string.IsNullOrEmpty(prefix))
      {
        return null;
      }
      string name = null;
      // A missing index falls back to 1: prefix "x" with index 0 gives "x.bitmap_1", while no
      // prefix with index 3 gives "bitmap_3".
      if (index <= 0)
      {
        index = 1;
      }
      if (string.IsNullOrEmpty(prefix))
      {
        name = "bitmap_" + index.ToString();
      }
      else
      {
        name = prefix + ".bitmap_" + index.ToString();
      }

      if (BitmapManager.cache.ContainsKey(name))
      {
        return BitmapManager.cache[name];
      }
      
      if (BitmapManager.files == null)
      {
        BitmapManager.files = Directory.GetFiles(PathManager.BitmapPath, "*bitmap_*.*");
        BitmapManager.fileNames = new string[BitmapManager.files.Length];
        for (int i = 0; i < files.Length; i++)
        {
          BitmapManager.fileNames[i] = Path.GetFileNameWithoutExtension(BitmapManager.files[i]);
        }
      }
      for (int i = 0; i < files.Length; i++)
      {
        // Case-insensitive compare, so a file named "X.Bitmap_1.png" matches the name
        // "x.bitmap_1".
        if (string.Compare(fileNames[i], name, true) == 0)
        {
          Bitmap bitmap;
          try
          {
            // The bytes are read through the framework's file access, which maps the instrument's path.
            bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(files[i])));
          }
          catch
          {
            // Something wrong with the image... try to recover.
            bitmap = null;
          }
          BitmapManager.cache.Add(name, bitmap);
          return bitmap;
        }
      }
      // A name with no matching file is not cached, so each such call scans the file list again.
      return null;
    }
   }
}
