/*
 * Extension methods that serialize an object to an XML string through an XmlWriter over a
 * Utf8StringWriter. One method uses a plain serializer. The other removes namespaces from the
 * order, order_row, AssociationsOrder and product model types: it overrides their XML type
 * namespace to empty, maps the empty prefix, and finally deletes one literal xmlns attribute from
 * the output text. Its serializers are held in a static thread-safe cache keyed by T.
 */
using tellatro.e_Sklepy.PrestaShop.Model;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// X M L   H E L P E R
    /// </summary>
    public static partial class XmlHelper
    {
        // A serializer made with overrides is not cached by the framework, so one is kept per type.
        private static readonly ConcurrentDictionary<Type, XmlSerializer> SerializersWithoutNamespaces = new ConcurrentDictionary<Type, XmlSerializer>();

        public static string SerializeToXml<T>(this T input)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            string xml = string.Empty;
            using (var sw = new tellatro.e_Sklepy.XmlHelper.Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(sw))
                {
                    serializer.Serialize(writer, input);
                    xml = sw.ToString(); // Your XML
                }
            }

            return xml;
        }

        public static string SerializeToStringWithoutNamespaces<T>(this T input)
        {
            using (var sw = new tellatro.e_Sklepy.XmlHelper.Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(sw))
                {
                    var attrs = new XmlAttributes();
                    var overrides = new XmlAttributeOverrides();
                    attrs.Xmlns = false;
                    attrs.XmlType = new XmlTypeAttribute() { Namespace = "" };
                    // The overrides apply only to these four types; other types in the graph keep
                    // their own namespace settings.
                    overrides.Add(typeof(order), attrs);
                    overrides.Add(typeof(order_row), attrs);
                    overrides.Add(typeof(AssociationsOrder), attrs);
                    overrides.Add(typeof(product), attrs);
                    // For a T that is already cached, the overrides built above go unused and the
                    // first serializer made for that type is reused.
                    XmlSerializer serializer = SerializersWithoutNamespaces.GetOrAdd(typeof(T), type => new XmlSerializer(type, overrides));
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Mapping the empty prefix to the empty namespace stops the serializer from
                    // writing its default xsi and xsd declarations on the root.
                    ns.Add("", ""); // Default namespaces
                    serializer.Serialize(writer, input, ns);
                    var xml = sw.ToString();

                    // Plain text removal across the whole output string, whichever element carries
                    // that exact attribute.
                    xml = xml.Replace(@"xmlns=""tellatro.e_Sklepy/PrestaShop/Model""", "");
                    return xml;
                }
            }
        }
    }
}
