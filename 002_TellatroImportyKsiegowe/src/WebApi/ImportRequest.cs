/*
 * Web API request body carrying the raw text handed to the TXT importer.
 */
namespace Tellatro.ImportyKsiegowe.WebApi
{
    public class ImportRequest
    {
        public string Text { get; set; }
    }
}
