/*
 * Parses an XML string into an XmlDocument, first stripping a leading UTF-8 byte order mark that
 * arrives as text before the first '<'.
 */
using System.Text;
using System.Xml;

namespace tellatro.e_Sklepy
{
    internal class XmlDocumentCreator
    {
        internal static XmlDocument Create(string xml)
        {
            var preamble = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            if (xml[0] != '<' && xml.StartsWith(preamble))
                xml = xml.Remove(0, preamble.Length);
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document;
        }
    }
}
