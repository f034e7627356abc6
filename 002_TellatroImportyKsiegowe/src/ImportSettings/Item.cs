/*
 * One key/value pair of a Category, both stored as XML attributes.
 */
using System.Xml.Serialization;

namespace Tellatro.ImportyKsiegowe.ImportSettings
{
    public class Item
    {
        [XmlAttribute]
        public string Key;

        [XmlAttribute]
        public string Value;
    }
}
