/*
 * XML root element producers, with each Producer written as a repeated producer element and no
 * wrapper element around the list.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Producers
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("producers")]
    public class ProducersCollection
    {
        [XmlElement("producer")] public List<Producer> items { get; set; }
    }
}
