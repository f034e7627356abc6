/*
 * Serializes a list of XML strings as repeated Row elements, each holding one Xml child, and reads
 * such lists back as strings. GetResult exposes it as its Rows element. The format chosen at
 * construction decides whether each entry is written as CDATA or embedded as raw XML.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Soneta.Business;
using Soneta.Core;
using Soneta.Types;
using Soneta.Xml;
using Soneta.Xml.Schema;

namespace tellatro.Integrator
{
    [XmlRoot("UpdateParamsData")]
    public class RowContainer : IXmlSerializable
    {
        private ResultDataFormat _resultDataFormat;
        private readonly IList _rows = new ArrayList();

        public RowContainer()
        {
        }

        public IList Rows
        {
            get { return _rows; }
        }

        public RowContainer(IList rows, ResultDataFormat resultDataFormat = ResultDataFormat.CData)
        {
            this._rows = rows;
            this._resultDataFormat = resultDataFormat;
        }

        #region IXmlSerializable
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToElement();
            while (reader.ReadToFollowing("Row"))
            {
                // ReadToFollowing stops on the Row start tag. This step moves to its first child,
                // whose text content is then read as one entry.
                reader.Read(); //read after start element                
                this._rows.Add(reader.ReadElementContentAsString());
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (string entry in this._rows)
            {
                writer.WriteStartElement("Row");
                writer.WriteStartElement("Xml");
                
                if (this._resultDataFormat == ResultDataFormat.CData)
                {
                    writer.WriteCData(entry);    
                }
                else
                {
                    // Raw mode drops the entry's first line. A first line holding an XML
                    // declaration, which may only open a document, would otherwise be embedded
                    // inside Xml.
                    writer.WriteRaw(StringExtensions.RemoveFirstLines(entry, 1));
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
