/*
 * XML-serializable list of rows, each row being an XML text. WriteXml writes Rows/Row/Xml with
 * each row's ToString in a CDATA section, the same layout Lcl2Rmt builds by hand. ReadXml takes
 * the whole element as text and picks a parse mode by whether that text contains "CDATA" anywhere:
 * if it does, each Row's first child's content is taken as is; if not, that child's inner XML is
 * taken and prefixed with an XML declaration line. Read rows are appended to the existing list,
 * which the default constructor creates and the other constructor takes from the caller.
 */
#region

using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

// ReSharper disable once CheckNamespace
#endregion //using

namespace tellatro.Integrator;

[XmlRoot("UpdateParamsData")]
public class UpdateParamsData : IXmlSerializable
{
    private readonly IList _rows = new ArrayList();

    public UpdateParamsData()
    {
    }

    public IList Rows => _rows;
    public UpdateParamsData(IList rows)
    {
        _rows = rows;
    }

    #region IXmlSerializable Members

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // ReadOuterXml consumes the whole element from the caller's reader, and all parsing then
        // runs on a second reader over that text.
        var xml = reader.ReadOuterXml();

        using (var xreader = XmlReader.Create(new StringReader(xml)))
        {
            if (xml.Contains("CDATA"))
            {
                xreader.MoveToElement();
                while (xreader.ReadToFollowing("Row"))
                {
                    // Read moves from the Row start tag onto its first child node, which is the
                    // node taken as the row's content.
                    xreader.Read();
                    _rows.Add(xreader.ReadElementContentAsString());
                }
            }
            else
            {
                xreader.MoveToElement();
                while (xreader.ReadToFollowing("Row"))
                {
                    xreader.Read();
                    StringBuilder strb = new StringBuilder();
                    strb.AppendLine("""<?xml version="1.0" encoding="utf-8"?>""");
                    // Example: a Row whose Xml child holds <A>1</A> yields the declaration line
                    // followed by <A>1</A>.
                    strb.AppendLine(xreader.ReadInnerXml());
                    _rows.Add(strb.ToString());
                }
            }
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement("Rows");

        foreach (var row in _rows)
        {
            writer.WriteStartElement("Row");
            writer.WriteStartElement("Xml");
            writer.WriteCData(row.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }

    #endregion
    }
