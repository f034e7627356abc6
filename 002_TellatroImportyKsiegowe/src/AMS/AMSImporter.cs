/*
 * Base class for importers that read AMS text files. Import parses the whole file into an
 * AMSObject tree, then asks the subclass for an AMSReader over that tree. It hands the reader to
 * Importer with the stored ImportParams and returns Importer's result. A subclass only has to
 * supply CreateAMSReader.
 */
using Tellatro.ImportyKsiegowe.Interfaces;
using Soneta.Business;
using System;
using System.IO;
using System.Text;

namespace Tellatro.ImportyKsiegowe.AMS
{
    public abstract class AMSImporter
    {
        protected readonly ImportParams Params;

        protected abstract AMSReader CreateAMSReader(string amsCompletePath, AMSObject amsObject);

        protected AMSImporter(ImportParams @params)
        {
            Params = @params;
        }

        public IImportResult Import(string amsCompletePath)
        {
            if (string.IsNullOrEmpty(amsCompletePath))
                throw new Exception("Nie wskazano ścieżki do pliku AMS z danymi.");

            var log = new Log("Progress");

            log.WriteLine("Wczytywanie danych z pliku '{0}'.", amsCompletePath);
            AMSObject amsObject;
            // Code page 0 selects the runtime's default encoding. The file is fully parsed and
            // closed before any item is imported.
            using (var sr = new StreamReader(amsCompletePath, Encoding.GetEncoding(0)))
                amsObject = AMSParser.Parse(sr);

            if (amsObject == null)
                throw new Exception("AMS Parser nie zwrócił wyniku parsowania.");

            log.WriteLine("Przetwarzanie danych z pliku '{0}'.", amsCompletePath);
            var amsReader = CreateAMSReader(amsCompletePath, amsObject);

            if (amsReader == null)
                throw new Exception("Nie utworzono readera AMS.");

            return new Importer(Params).Import(amsReader);
        }
    }
}
