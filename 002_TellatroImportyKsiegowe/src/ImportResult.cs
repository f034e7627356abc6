/*
 * Collects the exceptions, imported items and accepted items of one run in the order they are
 * added, together with the commit flag. Only internal code adds to these lists. The getters return
 * the live lists typed as IEnumerable.
 */
using System;
using System.Collections.Generic;
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.Interfaces;
using Soneta.Business.UI;

namespace Tellatro.ImportyKsiegowe
{
    internal sealed class ImportResult : IImportResult
    {
        public IEnumerable<Exception> Exceptions
        {
            get { return _exceptions; }
        }

        internal void AddException(Exception exception)
        {
            _exceptions.Add(exception);
        }

        public IEnumerable<ImportItem> ImportedItems
        {
            get { return _importedItems; }
        }

        internal void AddImportedItem(ImportItem item)
        {
            _importedItems.Add(item);
        }

        public IEnumerable<ImportItem> AcceptedItems
        {
            get { return _acceptedItems; }
        }

        internal void AddAcceptedItem(ImportItem item)
        {
            _acceptedItems.Add(item);
        }

        /// <summary>
        /// Set only by ImportContext.Commit after the database transaction commits.
        /// </summary>
        public bool IsCommited { get; internal set; }

        private readonly List<Exception> _exceptions = new List<Exception>();
        private readonly List<ImportItem> _importedItems = new List<ImportItem>();
        private readonly List<ImportItem> _acceptedItems = new List<ImportItem>();

        public MessageBoxInformation GetMessageBoxInformation()
        {
            return ImportMessage.GetMessageBoxInformation(this);
        }
    }
}
