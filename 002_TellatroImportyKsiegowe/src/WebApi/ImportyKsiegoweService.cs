/*
 * Web service endpoint that runs the TXT importer over request text in a fresh empty context of
 * the injected session, and returns a summary response.
 */
using Soneta.Business;
using Tellatro.ImportyKsiegowe.TellatroTxt;
using Tellatro.ImportyKsiegowe.Interfaces;

namespace Tellatro.ImportyKsiegowe.WebApi
{
    public class ImportyKsiegoweService : IImportyKsiegoweService
    {
        private readonly Session _session;

        public ImportyKsiegoweService(Session session)
        {
            _session = session;
        }

        public ImportResponse Import(ImportRequest request)
        {
            // The source is labelled with this service's full type name rather than a file path.
            return ImportResponse.From(
                new TellatroTxtFileImporter(new ImportParams(_session.GetEmptyContext()))
                .Import(request.Text, new FileSourceInfo(typeof(ImportyKsiegoweService).FullName))
                );
        }
    }
}
