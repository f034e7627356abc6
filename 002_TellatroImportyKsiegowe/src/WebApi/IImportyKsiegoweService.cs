/*
 * Web API contract that exposes the import as a POST method named Import.
 */
using Soneta.Types.DynamicApi;

namespace Tellatro.ImportyKsiegowe.WebApi
{
    public interface IImportyKsiegoweService
    {
        [DynamicApiMethod("POST", "Import")]
        ImportResponse Import(ImportRequest request);
    }
}
