/*
 * Writes any object to an XML file and reads it back with XmlSerializer, building a new serializer
 * for the given type on each call.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace IFCInterface
{
    public class Storage
    {
        public static object LoadXml(Type objType, string path)
        {
            XmlSerializer xs = new XmlSerializer(objType);
            object rval;
            using (FileStream f = File.OpenRead(path))
            {
                rval = xs.Deserialize(f);
            }
            return rval;
        }
        public static void SaveXml(object o, string path)
        {
            XmlSerializer xs = new XmlSerializer(o.GetType());
            // FileMode.Create overwrites an existing file at path.
            using (FileStream f = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                xs.Serialize(f, o);
            }
        }
    }
}
