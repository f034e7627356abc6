/*
 * Turns one imported analytic line into an ElemOpisuAnalitycznego row. Import builds the row
 * through ImportImplementation, passes it to the inherited ImportRow and returns it. The context
 * must hold an Ewidencja, plus a ZrodloOpisu when OpisZrodla is nonzero. The row attaches to one
 * or the other and receives amounts, dimension, description and an optional budget position.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using Soneta.Business;
    using Soneta.Core;
    using Soneta.Ksiega;
    using Soneta.Types;
    using Soneta.Zadania;
    using Soneta.Zadania.Budzetowanie;
    using System;

    public class Analityka : ImportItem
    {
        public string Symbol { get; set; }

        public decimal Kwota { get; set; }
        public string KwotaSymbol { get; set; }

        public string Nazwa { get; set; }
        public string Kod { get; set; }
        public string Wymiar { get; set; }

        public string Budzet { get; set; }
        public string PozycjaBudzetu { get; set; }
        public int OpisZrodla { get; set; }

        public decimal KwotaDodatkowa { get; set; }
        public string KwotaDodatkowaSymbol { get; set; }

        public Analityka()
            : base(ImportItemType.Analityka)
        {
        }

        public override bool ForceSave
        {
            get
            {
                return false;
            }
        }

        public override bool Acceptable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The value passed to ImportRow and returned may be null when a zero-amount line is
        /// skipped.
        /// </summary>
        public override Row Import(ImportContext context)
        {
            var analitic = this.ImportImplementation(context);
            this.ImportRow(context, analitic);
            return analitic;
        }

        private ElemOpisuAnalitycznego ImportImplementation(ImportContext context)
        {
            var businessContext = context.BusinessContext;
            var ewid = businessContext.Ewidencja;
            if (ewid == null)
            {
                throw new ArgumentOutOfRangeException("context", "Kontekst importu nie posiada ewidencji");
            }

            var zrodlo = businessContext.ZrodloOpisu;
            // Checked only when the line targets the source, since a zero OpisZrodla attaches the
            // row to the Ewidencja instead.
            if (zrodlo == null && this.OpisZrodla != 0)
            {
                throw new ArgumentOutOfRangeException("context", "Kontekst importu nie posiada źródła opisu");
            }

            // This comes after the context checks, so with CancelZeroPOZ set a zero line still
            // fails on a missing context part. For example, Kwota 0 with KwotaDodatkowa 0 returns
            // null and no row is added.
            if (this.Kwota == 0 && this.KwotaDodatkowa == 0 && context.Settings.CancelZeroPOZ)
            {
                return null;
            }

            if (this.Symbol == "")
            {
                throw new Exception(string.Format("Brak symbolu analityki o nazwie {0} (dokument {1} z dnia {2}, źródło {3})", Nazwa, ewid.NumerDokumentu, ewid.DataDokumentu, zrodlo));
            }

            ElemOpisuAnalitycznego elem;
            if (this.OpisZrodla == 0)
            {
                elem = new ElementOpisuEwidencji(ewid);
            }
            else
            {
                elem = new ElementOpisuZrodla(zrodlo);
            }

            // The row is put into the OpisAnalityczny table before any field below is assigned.
            KsiegaModule.GetInstance(context).OpisAnalityczny.AddRow(elem);

            elem.Wymiar = string.IsNullOrEmpty(this.Wymiar) ? "Przychody" : this.Wymiar;
            elem.Symbol = this.Symbol;
            // Without a symbol the decimal is cast to Currency; with one, e.g. 100 and EUR, a
            // Currency in that symbol is built.
            elem.Kwota = string.IsNullOrWhiteSpace(this.KwotaSymbol) ? (Currency)this.Kwota : new Currency(this.Kwota, this.KwotaSymbol);
            
            // A symbol creates the extra amount even when it is 0; without one, the field is set
            // only for a nonzero value.
            if (!string.IsNullOrWhiteSpace(this.KwotaDodatkowaSymbol))
            {
                elem.KwotaDodatkowa = new Currency(this.KwotaDodatkowa, this.KwotaDodatkowaSymbol);
            }
            else if (this.KwotaDodatkowa != 0)
            {
                elem.KwotaDodatkowa = this.KwotaDodatkowa;
            }

            elem.Opis = this.SprawdzDlugoscPolaTekstowego(this.Nazwa, 80, "opis analityki");
            // Both budget symbols are needed. An unknown project symbol leaves PozycjaBudzProj
            // unset without error; otherwise the first position with that symbol in the project is
            // taken.
            if (!string.IsNullOrEmpty(this.Budzet) && !string.IsNullOrEmpty(this.PozycjaBudzetu))
            {
                var zadaniaModule = ZadaniaModule.GetInstance(elem);
                var projekt = zadaniaModule.BudzetyProjektu.wgSymbol[this.Budzet];
                if (projekt != null)
                {
                    elem.PozycjaBudzProj = (IPozycjaBudzProjRow)zadaniaModule.PozycjeBudzProj.wgSymbol[this.PozycjaBudzetu, projekt].GetNext();
                }
            }

            return elem;
        }
    }
}
