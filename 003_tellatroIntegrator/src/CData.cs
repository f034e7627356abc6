/*
 * Wraps a string so that XmlSerializer writes it as a CDATA section and reads it back as the
 * element's plain text. Implicit conversions let it be assigned to and from string in either
 * direction.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace tellatro.Integrator
{
    /// <summary>Definicja klasy CData do serializacji.</summary>
    public class CData : IXmlSerializable
    {
        private string _value;

        public static implicit operator CData(String value)
        {
            return new CData(value);
        }

        public static implicit operator string(CData cdata)
        {
            // Converting a null CData reference throws, because _value is read through that
            // reference.
            return cdata._value;
        }

        public CData() : this(string.Empty)
        {
        }

        public CData(string value)
        {
            this._value = value;
        }

        public override string ToString()
        {
            return this._value;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reads the text of the current element and moves the reader past its end tag.
            _value = reader.ReadElementString();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteCData(this._value);
        }

        #endregion
    }
}
