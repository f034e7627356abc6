/*
 * Supplies the Create, Find and AfterImport steps of EwidencjaItem for cash and bank report
 * documents of the import context's cash register. Find matches on the inherited Numer and Data.
 * AfterImport adds nothing.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using System;
    using ImportSettings;
    using Soneta.Business;
    using Soneta.Core;
    using Soneta.Kasa;
    using Soneta.Types;

    public class RaportEsp : EwidencjaItem
    {
        public RaportEsp() : base(ImportItemType.RaportEsp)
        {
        }

        protected override DokEwidencji Create(ImportContext context)
        {
            var ewidESP = context.BusinessContext.EwidencjaSp;

            if (ewidESP == null)
            {
                throw new ArgumentOutOfRangeException("context", "Kontekst importu nie posiada ewidencji środków pieniężnych");
            }

            // Only registers whose data type is Dokumentów accept documents through a register.
            // Any other data type throws before a document is built.
            if (ewidESP.TypDanych != TypDanychESP.Dokumentów)
            {
                throw new Exception(string.Format("Ewidencja ŚP o symbolu '{0}' nie jest przeznaczona do wprowadzania dokumentów poprzez ewidencje", ewidESP.Symbol));
            }

            // Kasowa gives a cash report and BankowaWyciag gives a bank statement. Any other
            // register type throws.
            switch (ewidESP.Typ)
            {
                case TypEwidencjiSP.Kasowa:
                    return new RaportKasowyEwidencja(ewidESP);
                case TypEwidencjiSP.BankowaWyciag:
                    return new WyciagBankowyEwidencja(ewidESP);
                default:
                    throw new Exception(string.Format("Ewidencja ŚP o symbolu '{0}' jest niewłaściwego typu", ewidESP.Symbol));
            }
        }

        protected override DokEwidencji Find(ImportContext context)
        {
            // The predicate limits matches to cash and bank report types, so another document with
            // the same number and date is not reused.
            return
                FindEwidencja<DokEwidencji>(
                    context,
                    Numer,
                    Data,
                    (ewid) => ewid.Typ == TypDokumentu.RaportESPKasowy || ewid.Typ == TypDokumentu.RaportESPBankowy);
        }

        protected override void AfterImport(ImportContext context, DokEwidencji ewidencja)
        {
        }
    }
}
