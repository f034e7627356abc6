/*
 * Resolves a company branch by symbol after translation through the settings and fails if none
 * exists. Import also makes that branch the business context's current Oddzial for the items that
 * follow. GetDefault resolves the settings' DefaultODD symbol the same way, or gives null when
 * none is configured.
 */
using Soneta.Business;
using Soneta.Core;
using System;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class Oddzial : ImportItem
    {
        public string Symbol { get; set; }

        public override bool ForceSave
        {
            get { return true; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        public Oddzial() : base(ImportItemType.Oddzial)
        {
        }


        /// <summary>
        /// No branch is ever created; an unknown symbol throws inside GetOddzial.
        /// </summary>
        public override Row Import(ImportContext context)
        {
            var oddzial = GetOddzial(context, Symbol);
            ImportRow(context, oddzial);
            context.BusinessContext.Oddzial = oddzial;

            return oddzial;
        }

        private static OddzialFirmy GetOddzial(ImportContext context, string symbol)
        {
            // The file symbol is mapped through the "Oddział" translation table before lookup, and
            // the error message shows the mapped symbol.
            var resolvedSymbol = context.Settings.Translate("Oddział", symbol);
            var res = CoreModule.GetInstance(context).OddzialyFirmy.WgSymbolu[resolvedSymbol];
            if (res == null)
                throw new Exception($"Nie znaleziono oddziału o symbolu {resolvedSymbol}");
            return res;
        }
        /// <summary>
        /// Pobieranie domyślnego oddziału
        /// </summary>
        /// <param name="context">Kontekst</param>
        /// <returns>Domyślny oddział</returns>
        public static OddzialFirmy GetDefault(ImportContext context)
        {
            // A blank or missing DefaultODD means no default branch, and null is returned instead
            // of throwing.
            var domOddzialSymb = context.Settings.DefaultODD;
            if (!String.IsNullOrWhiteSpace(domOddzialSymb))
                return GetOddzial(context, domOddzialSymb);
            else
                return null;
        }
    }
}
