/*
 * Drives the import of one registered document. Import clears the context's current document, asks
 * the subclass for a duplicate, creates the subclass's document type and fills the common header.
 * AfterImport then adds the kind-specific fields, and only after that is the document published to
 * the business context. FindEwidencja and SetWartosc are helpers the subclasses call.
 */
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Types;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// Base for items stored as registered documents (DokEwidencji): finds a duplicate or creates
    /// the document, fills its header and makes it the context's current document.
    /// </summary>
    public abstract class EwidencjaItem : ImportItem
    {
        protected EwidencjaItem(ImportItemType itemType) : base(itemType)
        {
        }

        public string Definicja { get; set; }
        public Date Data { get; set; }
        public string Numer { get; set; }
        public decimal Wartosc { get; set; }
        public string WartoscSymbol { get; set; }
        public string PodmiotKod { get; set; }
        public TypPodmiotu TypPodmiotu { get; set; }
        public string Opis { get; set; }
        public string NumerDodatkowy { get; set; }
        public Date DataWplywu { get; set; }

        public override bool ForceSave
        {
            get { return true; }
        }

        public override bool Acceptable
        {
            get { return true; }
        }

        protected abstract DokEwidencji Create(ImportContext context);

        protected abstract DokEwidencji Find(ImportContext context);

        protected abstract void AfterImport(ImportContext context, DokEwidencji ewidencja);

        /// <summary>
        /// A document already in the register is skipped with a warning, unless the settings allow
        /// duplicates; a skipped document leaves its group's items unimported.
        /// </summary>
        public override Row Import(ImportContext context)
        {
            var businessContext = context.BusinessContext;
            // Cleared first so that items after a skipped or failed document, such as InfoOSS,
            // cannot attach to the previous one; InfoOSS then fails for lack of a VAT register.
            businessContext.Ewidencja = null;
            businessContext.ZrodloOpisu = null;

            var duplikat = Find(context);
            if (duplikat != null && !context.Settings.ImportDuplicatedDocuments)
            {
                ImportContext.WriteLog("Ostrzeżenie - dokument {0} z dnia {1} istnieje już w ewidencji ({2})", Numer, Data, duplikat.Numer.NumerPelny);
                // A null row clears the stored row, so RowState reports Detached for the skipped
                // item.
                ImportRow(context, null);
                return null;
            }

            // The symbol from the file is translated through the settings before lookup.
            var symbol = context.Settings.Translate(ImportSettings.Settings.DefinicjaEwidencjiCategory, Definicja);
            var definicja = CoreModule.GetInstance(context).DefEwidencji.WgSymbolu[symbol];
            if (definicja == null)
                throw new Exception($"Nie znaleziono definicji ewidencji o symbolu {symbol}");

            var ewidencja = Create(context);
            // The document is added to its table before any field is set and before AfterImport
            // runs.
            CoreModule.GetInstance(context).DokEwidencja.AddRow(ewidencja);
            ewidencja.Definicja = definicja;
            // The branch is written only when the context holds one.
            if (businessContext.Oddzial != null)
                ewidencja.Oddzial = businessContext.Oddzial;
            ewidencja.DataDokumentu = Data;
            // An empty receipt date falls back to the document date.
            ewidencja.DataWplywu = DataWplywu == Date.Empty ? Data : DataWplywu;
            ewidencja.NumerDokumentu = Numer;
            ewidencja.NumerDodatkowy = NumerDodatkowy ?? "";
            // Descriptions over 255 characters are cut, with a warning in the log.
            ewidencja.Opis = SprawdzDlugoscPolaTekstowego(Opis ?? "", 255, "opis dokumentu");

            AfterImport(context, ewidencja);

            // Reached only when AfterImport does not throw, so a failing document never becomes
            // current.
            businessContext.Ewidencja = ewidencja;
            businessContext.ZrodloOpisu = ewidencja as IZrodloOpisuAnalitycznego;
            ImportRow(context, ewidencja);
            return ewidencja;
        }

        /// <summary>
        /// The first document of the register with this number and date that the condition accepts.
        /// </summary>
        protected T FindEwidencja<T>(ImportContext context, string numer, Date data, Func<T, bool> condition) where T : DokEwidencji
        {
            var view = CoreModule.GetInstance(context).DokEwidencja.CreateView();
            view.Condition &= new FieldCondition.Equal("NumerDokumentu", numer);
            view.Condition &= new FieldCondition.Equal("DataDokumentu", data);
            // OfType keeps rows of the requested kind, and the first one the subclass condition
            // accepts wins.
            return view.OfType<T>().FirstOrDefault(condition);
        }

        protected void SetWartosc(DokEwidencji ewidencja)
        {
            // Without a symbol only the amount is used; 100 with "EUR" gives an amount of 100 in
            // that currency.
            ewidencja.Wartosc = string.IsNullOrWhiteSpace(WartoscSymbol) ? new Currency(Wartosc) : new Currency(Wartosc, WartoscSymbol);
        }
    }
}
