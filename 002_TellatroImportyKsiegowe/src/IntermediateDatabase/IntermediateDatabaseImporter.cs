/*
 * Imports each pending intermediate-database row in turn and writes the outcome back into that
 * row. Rows are fetched by the source database identifier read from the config session. Each row
 * gets a reader built from the row and its attachments, which is passed to the shared Importer. A
 * committed result marks the row Imported with the new object id and is returned. An uncommitted
 * result, or an exception during import, marks the row Rejected with error text in RespondData,
 * and each row's change is submitted separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.ImportSettings;
using Tellatro.ImportyKsiegowe.Interfaces;
using Soneta.Business;
using Soneta.Core;
using Settings = Tellatro.ImportyKsiegowe.ImportSettings.Settings;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public class IntermediateDatabaseImporter
    {
        private readonly ImportParams _params;
        /// <summary>
        /// Read once at construction; rows are matched against it by their target.
        /// </summary>
        private readonly string _databaseIdent;

        public IntermediateDatabaseImporter(ImportParams @params)
        {
            if (@params == null)
                throw new ArgumentNullException("params");

            _params = @params;
            _databaseIdent = GetIdentyfikatorBazyZrodlowej(_params.Login.ConfigSession);
        }

        public IList<IImportResult> Import(IDataContext dataContext)
        {
            if (dataContext == null)
                throw new ArgumentNullException("dataContext");

            var results = new List<IImportResult>();

            // Each row's outcome is written and submitted inside the loop, before the next row is
            // processed.
            foreach (var data in dataContext.GetDataToImport(_databaseIdent))
            {
                Import(dataContext, data, results);
            }

            return results;
        }

        public IList<IImportResult> Import(string connection = null)
        {

            // The context is disposed once all rows are processed, even when Import throws.
            using (var dataContext = GetDataContext(connection))
            {
                return Import(dataContext);
            }


        }

        private void Import(IDataContext dataContext, ISonetaTellatroData data, ICollection<IImportResult> results)
        {
            // Stays null when building the reader or importing throws, so Reject then records only
            // the exception text.
            IImportResult result = null;

            var attachments = dataContext.GetAttachments(data);

            try
            {
                result = new Importer(_params).Import(new IntermediateDatabaseReader(data, attachments));

                // If Update throws, for example when no matching item is found, the catch rejects
                // the row with both the exception and the result errors.
                Update(dataContext, data, result);

                // Uncommitted results are not returned, because Update has already rejected their
                // rows.
                if (result.IsCommited)
                    results.Add(result);
            }
            catch (Exception ex)
            {
                Reject(dataContext, data, result, ex);
            }
        }

        private static void Update(IDataContext dataContext, ISonetaTellatroData data, IImportResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            if (!result.IsCommited)
            {
                Reject(dataContext, data, result);
                return;
            }

            // Throws when the result holds no item of the row's type, and the caller turns that
            // into a rejection.
            var importItem = FindItem(data, result);

            data.IdOut = importItem.Proxy.Id;
            data.TimeOut = DateTime.Now;
            data.State = (int)SonetaTellatroDataState.Imported;

            dataContext.SubmitChanges();
        }

        private static void Reject(IDataContext dataContext, ISonetaTellatroData data, IImportResult result, Exception ex = null)
        {
            data.State = (int)SonetaTellatroDataState.Rejected;

            // Exception text comes first, then the result errors; when both are null the response
            // is empty.
            var respond = "";
           
            if(ex != null)
                respond += Format(ex) + Environment.NewLine;

            if(result != null)
                respond += Format(result);

            data.RespondData = respond;
           
            data.State = (int)SonetaTellatroDataState.Rejected;
      
            dataContext.SubmitChanges();
        }

        private static string Format(IImportResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            var text = "";

            if(!result.IsCommited)
                text += "Import nie został zatwierdzony." + Environment.NewLine;

            text += "Błędy:" + Environment.NewLine;

            // Example: an uncommitted result with errors X and Y yields "Import nie został
            // zatwierdzony.", "Błędy:", "X" and "Y", each on its own line.
            return result.Exceptions.Aggregate(text, (current, ex) => current + (ex.Message + Environment.NewLine));
        }

        private static string Format(Exception ex, string indent = null)
        {
            if (ex == null)
                throw new ArgumentNullException("ex");

            // Walks the InnerException chain recursively, one line per level: an outer A wrapping
            // B gives "Błąd: A" and then "Błąd: B".
            var message = string.Format("Błąd: {0}", ex.Message);

            ex = ex.InnerException;
            indent = indent + "      ";

            return ex != null 
                ? message + Environment.NewLine + Format(ex, indent) 
                : message;
        }

        private static ImportItem FindItem(ISonetaTellatroData data, IImportResult result)
        {
            var itemType = GetImportItemType(data);
            // Only the first imported item of that type is used, and its proxy id becomes IdOut.
            var item = result.ImportedItems.FirstOrDefault(i => i.ItemType == itemType);

            if (item == null)
                 throw new Exception(string.Format("Item not found. data.Type({0}), itemType({1})", data.Type, itemType));

            return item;
        }

        private static ImportItemType GetImportItemType(ISonetaTellatroData data)
        {
            // Example: Type 3 maps to FakturaSprzedazy; a null Type or a value outside 1 to 5
            // falls through to the exception.
            if (data.Type != null)
                switch (data.Type.GetValueOrDefault())
                {
                    case 1: return ImportItemType.Kontrahent;
                    case 2: return ImportItemType.FakturaZakupu;
                    case 3: return ImportItemType.FakturaSprzedazy;
                    case 4: return ImportItemType.DokumentMagazynowy;
                    case 5: return ImportItemType.Pk;
                }
            throw new Exception(string.Format("GetImportItemType({0})", data.Type));
        }

        private IDataContext GetDataContext(string connection)
        {
            // A null connection falls back to settings; if the result is still blank, the
            // parameterless context constructor is used.
            if (connection == null) connection = _params.Settings.IntermediateDatabaseConnectionString;

            return new DataLinqDataContext(string.IsNullOrWhiteSpace(connection) ? new IntermediateDatabaseDataContext() : new IntermediateDatabaseDataContext(connection));
        }

        private static string GetIdentyfikatorBazyZrodlowej(ISessionable sessionable)
        {
            return sessionable.Session.Get<CoreModule>().Config.EwidencjaDokumentów.ExportOptima.IdentyfikatorBazyŹródłowej; 
        }
    }
}
