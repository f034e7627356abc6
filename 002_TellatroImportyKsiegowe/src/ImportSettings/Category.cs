/*
 * XML-serialized named group of key/value Items, searched by Settings.Translate.
 */
using System.Xml.Serialization;

namespace Tellatro.ImportyKsiegowe.ImportSettings
{
    public class Category
    {
        [XmlAttribute]
        public string Name;

        public Item[] Items;
    }
}
