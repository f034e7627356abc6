/*
 * Web API summary of an import result: error messages, counts and commit state.
 */
using Tellatro.ImportyKsiegowe.Interfaces;
using System;
using System.Linq;

namespace Tellatro.ImportyKsiegowe.WebApi
{
    public class ImportResponse
    {
        /// <summary>
        /// Keeps only each exception's Message, and counts the imported and accepted sequences by
        /// enumerating them.
        /// </summary>
        public static ImportResponse From(IImportResult result)
        {
            return new ImportResponse()
            {
                Exceptions = result.Exceptions.Select(d => d.Message).ToArray(),
                ImportedItems = result.ImportedItems.Count(),
                AcceptedItems = result.AcceptedItems.Count(),
                IsCommited = result.IsCommited
            };
        }

        public string[] Exceptions { get; set; }

        public int ImportedItems { get; set; }

        public int AcceptedItems { get; set; }

        public bool IsCommited { get; set; }
    }

}
