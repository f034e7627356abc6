/*
 * Contract for item sources: single reads, a sequence of reads, and disposal.
 */
using Tellatro.ImportyKsiegowe.ImportItems;
using System;
using System.Collections.Generic;

namespace Tellatro.ImportyKsiegowe.Interfaces
{
    public interface IImportReader : IDisposable
    {
        ImportItem Read();
        IEnumerable<ImportItem> ReadAll();
        ISourceInfo SourceInfo { get; }
    }
}
