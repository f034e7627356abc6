/*
 * Serves intermediate-database rows and their attachments to the importer by wrapping the
 * generated data context. Edits to returned rows are saved only when SubmitChanges is called, and
 * Dispose releases the wrapped context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public class DataLinqDataContext : IDataContext
    {
        private readonly IntermediateDatabaseDataContext _dataContext;

        public DataLinqDataContext(IntermediateDatabaseDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public IEnumerable<ISonetaTellatroData> GetDataToImport(string targetIdent)
        {
            // Picks rows still in Exported state whose target matches. Rows with a null or empty
            // target are picked only when targetIdent is empty, so a targetIdent of "A" never
            // selects them.
            return _dataContext.SonetaTellatroDatas
                .Where(data => data.State == (int)SonetaTellatroDataState.Exported)
                .Where(data => data.TargetIdent == targetIdent || (data.TargetIdent == null || data.TargetIdent == "") && targetIdent == "");
        }

        public void SubmitChanges()
        {
            _dataContext.SubmitChanges();
        }

        public IEnumerable<ISonetaTellatroAttachment> GetAttachments(ISonetaTellatroData data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            return
                _dataContext.SonetaTellatroAttachments
                    .Where(att => att.DataID == data.ID);
        }

        public void Dispose()
        {
            _dataContext.Dispose();
        }
    }
}
