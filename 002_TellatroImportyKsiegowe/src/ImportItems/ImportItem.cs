using System;
using System.Collections.Generic;
using Soneta.Business;
using Soneta.Core;
using Soneta.Kasa;
using Tellatro.ImportyKsiegowe.Interfaces;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// One record read from an import source; Import creates or finds its row in the context's
    /// session.
    /// </summary>
    public abstract class ImportItem
    {
        private Row _row;

        protected ImportItem(ImportItemType itemType)
        {
            ItemType = itemType;
        }

        public ImportItemType ItemType { get; private set; }

        public IReaderInfo ReaderInfo { get; set; }

        public string Note { get; set; }

        public IEnumerable<Attachment> Attachments { get; set; }

        /// <summary>
        /// Set once the imported row is saved; later phases read the row through it.
        /// </summary>
        public RowProxy Proxy { get; set; }

        /// <summary>
        /// State of the imported row; Detached when no row was imported or it was rolled back.
        /// </summary>
        public RowState RowState
        {
            get { return _row == null ? RowState.Detached : _row.State; }
        }

        /// <summary>
        /// True when the item starts a new group, saved apart from the items before it.
        /// </summary>
        public abstract bool ForceSave { get; }

        /// <summary>
        /// True when the imported row is a document that may be accepted and pre-posted.
        /// </summary>
        public abstract bool Acceptable { get; }

        public abstract Row Import(ImportContext context);

        /// <summary>
        /// Records the imported row: it becomes the context's current row and is reported as
        /// imported once its session is saved. A null row records nothing.
        /// </summary>
        protected void ImportRow(ImportContext context, Row row)
        {
            _row = row;
            if (row == null)
                return;

            context.BusinessContext.Row = row;
            context.BusinessContext.RegisterProxy(this, row);
        }

        protected IPodmiotKasowy ZnajdzPodmiot(ImportContext context, TypPodmiotu typPodmiotu, string kod)
        {
            if (typPodmiotu == TypPodmiotu.Pracownik)
                return ImportItems.Pracownik.Znajdz(context, kod);

            return Kontrahent.Znajdz(context, kod);
        }

        /// <summary>
        /// Text longer than the field allows is cut to its length, with a warning in the log.
        /// </summary>
        protected string SprawdzDlugoscPolaTekstowego(string value, int maxLength, string fieldName)
        {
            if (value == null || value.Length <= maxLength)
                return value;

            ImportContext.WriteLog("Ostrzeżenie - {0} '{1}' przekracza {2} znaków i został skrócony", fieldName, value, maxLength);
            return value.Substring(0, maxLength);
        }
    }
}
