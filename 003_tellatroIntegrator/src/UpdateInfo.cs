using System;
using System.Xml.Serialization;

namespace tellatro.Integrator
{
    /// <summary>
    /// Each update result is serialized as a Row element, with properties in declaration order.
    /// </summary>
    [XmlType(TypeName="Row")]
    public class UpdateInfo
    {
        public UpdateInfo()
        {

        }

        /// <summary>Kolejny numer w wiadomości.</summary>
        public int No { get; set; }

        /// <summary>Id zapisu w bazie tellatro.</summary>
        public int ID { get; set; }

        /// <summary>Guid zapisu.</summary>
        public string Guid { get; set; }

        /// <summary>Dodatkowe właściwości zapisu, np. identyfikator w systemie Adapters.</summary>
        public Metadata Metadata { get; set; }

        /// <summary>
        /// The CData wrapper writes the record XML inside a CDATA section instead of escaping it.
        /// </summary>
        public CData Xml { get; set; }
        
        /// <summary>Komunikat zwracany wraz z identyfikatorem zapisu.</summary>
        public string Message { get; set; }

        /// <summary>Rodzaj komunikatu.</summary>
        public UpdateInfoMessageType MessageType { get; set; }
    }
}
