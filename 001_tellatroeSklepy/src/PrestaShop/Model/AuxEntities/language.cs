using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// The text of a translated field in one language: &lt;language id="1"&gt;text&lt;/language&gt;.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class language
    {
        public language()
        {
        }

        public language(long id, string value)
        {
            this.id = id;
            Value = value;
        }

        [XmlAttribute]
        public long id { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
