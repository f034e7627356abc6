/*
 * Adds OSS settlement data to the VAT register that the previous document item left current in the
 * business context. The country of issue is looked up by code and must exist. No row is created,
 * so Import returns null.
 */
using System;
using Soneta.Business;
using Soneta.Core;
using Soneta.EwidencjaVat;
using Soneta.Types;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// OSS settlement data of the VAT register currently held in the business context.
    /// </summary>
    public class InfoOSS : ImportItem
    {
        public InfoOSS() : base(ImportItemType.OSS)
        {
        }

        public string KodKrajuWydania { get; set; }
        public Date DataRozliczeniaOSS { get; set; }

        public override bool ForceSave
        {
            get { return false; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        public override Row Import(ImportContext context)
        {
            // Fails when the current document is not a VAT register, for example a warehouse
            // document or none at all because the previous one was skipped.
            var ewidencja = context.BusinessContext.Ewidencja as VATEwidencja;
            if (ewidencja == null)
                throw new ArgumentOutOfRangeException("context", "Brak ewidencji VAT w kontekście importu");

            // The country is looked up by its two-letter code.
            var kraj = StaticsCoreModule.GetCore(ewidencja.Session).KrajeTbl.WgKodu2[KodKrajuWydania];
            if (kraj == null)
                throw new Exception("Nie odnaleziono kraju o kodzie '" + KodKrajuWydania + "'.");

            ewidencja.KrajWydaniaOSS = kraj;
            // The settlement date is copied as read, even when empty.
            ewidencja.DataRozliczeniaOSS = DataRozliczeniaOSS;
            return null;
        }
    }
}
