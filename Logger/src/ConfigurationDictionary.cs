/*
 * Holds writer settings as a string-to-string dictionary with case-insensitive keys, and
 * round-trips it through XML as Entry elements, each holding a Name and a Value element serialized
 * as strings. ReadXml consumes the wrapping element including its end tag, while WriteXml writes
 * only the entries and leaves the wrapper to the caller.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Logger
{
    /// <summary>
    /// A XML serializable dictionary targeted for holding the configurations for a log writer.
    /// </summary>
    public class ConfigurationDictionary : Dictionary<string, string>, IXmlSerializable
    {
        /// <summary>
        /// "Path" and "path" therefore refer to one entry.
        /// </summary>
        public ConfigurationDictionary() : base(StringComparer.InvariantCultureIgnoreCase) { }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlSerializer stringSerializer = new XmlSerializer(typeof(string));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(string));

            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            // A self-closing wrapper has no end tag to read, so the reader stops here.
            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {


                reader.ReadStartElement("Entry");

                //Get the name
                reader.ReadStartElement("Name");
                string key = (string)stringSerializer.Deserialize(reader);
                reader.ReadEndElement();

                //Get the value
                reader.ReadStartElement("Value");
                string value = (string)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a repeated name, including names differing only by case.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace so the loop test sees the next Entry or the wrapper's end tag.
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer stringSerializer = new XmlSerializer(typeof(string));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(string));

            foreach (string key in this.Keys)
            {
                writer.WriteStartElement("Entry");

                writer.WriteStartElement("Name");
                stringSerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("Value");
                string value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
