/*
 * ReadAll calls Read lazily until it returns null, so items are read as they are enumerated, and
 * nothing after the first null is read.
 */
using System.Collections.Generic;
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.Interfaces;

namespace Tellatro.ImportyKsiegowe
{
    public abstract class ImportReader : IImportReader
    {
        public abstract ImportItem Read();

        public IEnumerable<ImportItem> ReadAll()
        {
            var item = Read();
            while (item != null)
            {
                yield return item;
                item = Read();
            }
        }

        public ISourceInfo SourceInfo { get; set; }
        public abstract void Dispose();
    }
}
