using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Soneta.Business;

namespace tellatro.Integrator
{
    public static class Serializer
    {
        /// <summary>Metoda uniwersalna służąca do serializacji obiektu T,
        /// którego typ został ustawiony w miejscu użycia metody.</summary>
        /// <param name="obj">Obiekt typu T, który ma być zserializowany.</param>
        /// <param name="ns">System.Xml.Serialization.XmlSerializerNamespaces definiujące dodatkowe przestrzenie
        /// nazw do użycia w serializacji.</param>
        /// <returns>Zserializowany obiekt T.</returns>
        public static string SerializeObject<T>(T obj, Encoding enc, XmlSerializerNamespaces ns)
        {
            // The BOM-free copy keeps a leading BOM character out of the string decoded by
            // GetString.
            RemoveBOM(ref enc);//wynik serializacji nie zawiera znacznika BOM
            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                // Keeps the stream open after the writer is disposed, so ToArray can still read
                // it.
                settings.CloseOutput = false;
                settings.Encoding = enc;
                settings.OmitXmlDeclaration = false;
                settings.Indent = true;
                // Disposing the writer before ToArray flushes all buffered output to the stream.
                using (XmlWriter destination = XmlWriter.Create(stream, settings))
                {
                      
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(destination, obj, ns);
                }
                return enc.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Only UTF-8, UTF-32 and UTF-16 are replaced. Any other encoding is left as passed in.
        /// </summary>
        public static void RemoveBOM(ref Encoding encoding)
        {
            if (encoding is UTF8Encoding)
                encoding = new UTF8Encoding(false, false);
            else if (encoding is UTF32Encoding)
                encoding = new UTF32Encoding(false, false);
            else if (encoding is UnicodeEncoding)
                encoding = new UnicodeEncoding(false, false);
        }
    }
}
