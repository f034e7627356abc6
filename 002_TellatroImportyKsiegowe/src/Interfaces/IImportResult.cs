/*
 * Result of an import: errors, imported and accepted items, and commit state.
 */
using Tellatro.ImportyKsiegowe.ImportItems;
using System;
using System.Collections.Generic;

namespace Tellatro.ImportyKsiegowe.Interfaces
{
    public interface IImportResult
    {
        IEnumerable<Exception> Exceptions { get; }
        IEnumerable<ImportItem> ImportedItems { get; }
        IEnumerable<ImportItem> AcceptedItems { get; }
        bool IsCommited { get; }
    }
}
