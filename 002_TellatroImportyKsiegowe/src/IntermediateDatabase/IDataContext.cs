/*
 * Abstracts the intermediate database so the importer can read pending rows and their attachments,
 * and save row updates.
 */
using System;
using System.Collections.Generic;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public interface IDataContext : IDisposable
    {
        IEnumerable<ISonetaTellatroData> GetDataToImport(string targetIdent);

        void SubmitChanges();

        IEnumerable<ISonetaTellatroAttachment> GetAttachments(ISonetaTellatroData data);
    }
}
