using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Converts entities to and from the webservice XML. The model types carry the XML namespace
    /// of their XmlType, while the webservice uses none, so elements are moved into that namespace
    /// before reading and out of it after writing.
    /// </summary>
    internal static class PrestaXml
    {
        internal static readonly XNamespace ModelNamespace = "tellatro.e_Sklepy/PrestaShop/Model";
        private static readonly XNamespace Xlink = "http://www.w3.org/1999/xlink";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        // XmlSerializer built with a root attribute is not cached by the framework.
        private static readonly ConcurrentDictionary<string, XmlSerializer> Serializers = new ConcurrentDictionary<string, XmlSerializer>();

        private static XmlSerializer For(Type type, string element) =>
            Serializers.GetOrAdd(type.FullName + "|" + element,
                _ => new XmlSerializer(type, new XmlRootAttribute(element) { Namespace = ModelNamespace.NamespaceName }));

        /// <summary>
        /// Parses an answer and returns its &lt;prestashop&gt; root.
        /// </summary>
        internal static XElement Root(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                throw new InvalidDataException("Pusta odpowiedź webserwisu PrestaShop.");
            return XDocument.Parse(content.Trim()).Root;
        }

        /// <summary>
        /// Writes &lt;prestashop&gt;&lt;{element}&gt;...&lt;/{element}&gt;&lt;/prestashop&gt;.
        /// Null members are left out; the fields named in skip are dropped from the entity's
        /// top level (read-only fields, or the id on create).
        /// </summary>
        internal static string Write<T>(T entity, string element, IEnumerable<string> skip)
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
                For(typeof(T), element).Serialize(writer, entity);
            var root = document.Root;
            root.Descendants().Where(e => (string)e.Attribute(Xsi + "nil") == "true").ToList().Remove();
            foreach (var e in root.DescendantsAndSelf())
            {
                e.Name = e.Name.LocalName;
                e.Attributes().Where(a => a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None).ToList().Remove();
            }
            root.Elements().Where(e => skip.Contains(e.Name.LocalName)).ToList().Remove();
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine
                + new XElement("prestashop", new XAttribute(XNamespace.Xmlns + "xlink", Xlink), root).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Reads one entity element. Empty leaf elements (PrestaShop sends them for unset numbers
        /// and dates) are dropped first, so such members keep their defaults.
        /// </summary>
        internal static T Read<T>(XElement source)
        {
            var element = new XElement(source);
            element.Descendants().Where(e => !e.HasElements && string.IsNullOrWhiteSpace(e.Value) && e.Attribute("id") == null)
                .ToList().Remove();
            foreach (var e in element.DescendantsAndSelf())
                e.Name = ModelNamespace + e.Name.LocalName;
            using (var reader = element.CreateReader())
                return (T)For(typeof(T), element.Name.LocalName).Deserialize(reader);
        }
    }
}
