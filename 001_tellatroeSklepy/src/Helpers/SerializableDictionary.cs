/*
 * Dictionary that reads and writes itself as XML through IXmlSerializable. Each entry becomes an
 * item element holding a key and a value element, and each of those holds the XmlSerializer output
 * for TKey or TValue. ReadXml expects exactly the element names and order that WriteXml produces,
 * so the two methods must be changed together.
 */
namespace tellatro.e_Sklepy.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }
        #region IXmlSerializable Members
        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // The empty flag must be read before Read() moves past the wrapper element; an empty
            // wrapper such as <Dictionary/> has no end tag, so the method returns at once.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Items are read one by one until the reader reaches the wrapper's end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws if the XML holds the same key twice.
                Add(key, value);

                reader.ReadEndElement();
                // MoveToContent skips whitespace between items, so the loop condition sees either
                // the next item or the wrapper's end tag.
                reader.MoveToContent();
            }
            // Consumes the wrapper's end tag, which leaves the reader just past the dictionary for
            // whatever is read next.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Only the items are written here; the enclosing Dictionary element comes from the
            // caller.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion
        #endregion
    }
}
