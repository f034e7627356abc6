/*
 * Carries one Identyfikator string, which UpdateInfo uses as its Metadata.
 */
using System.Xml.Serialization;

namespace tellatro.Integrator
{
    [XmlType]
    public class Metadata
    {
        public string Identyfikator { get; set; }
    }
}
