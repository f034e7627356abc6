/*
 * Abstract base for XML imports, where a subclass supplies the text encoding and a reader that
 * turns the document into import items. Import decodes the stream's bytes into an XmlDocument,
 * builds that reader with the file name, and returns the result of running Importer over it.
 */
namespace Tellatro.ImportyKsiegowe.XML
{
    using Tellatro.ImportyKsiegowe.Interfaces;
    using Soneta.Business;
    using System;
    using System.IO;

    public abstract class XmlImporter
    {
        protected readonly ImportParams Params;

        protected abstract System.Text.Encoding GetEncoding();

        protected abstract XmlPrivReader CreateXmlReader(System.Xml.XmlDocument xmlDocument, string fileName);

        protected XmlImporter(ImportParams @params)
        {
            this.Params = @params;
        }

        public IImportResult Import(NamedStream namedStream)
        {
            if (namedStream == null)
            {
                throw new Exception("Nie przekazano obiektu NamedStream.");
            }

            var bytes = namedStream.GetData();
            if (bytes == null)
            {
                throw new Exception("Obiekt NamedStream nie przekazał danych.");
            }

            var document = new System.Xml.XmlDocument();
            using (var memoryStream = new System.IO.MemoryStream(bytes))
            using (var streamReader = new StreamReader(memoryStream, this.GetEncoding()))
            {
                document.Load(streamReader);
            }

            // A null file name is passed as empty, because the reader constructor rejects null.
            var xmlReader = this.CreateXmlReader(document, namedStream.FileName ?? string.Empty);

            if (xmlReader == null)
            {
                throw new Exception("Nie utworzono prywatnego readera XML.");
            }

            return new Importer(this.Params).Import(xmlReader);
        }
    }
}
