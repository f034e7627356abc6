/*
 * Adds one VAT line (sale or purchase, by the register type) to the VAT document held in the
 * business context. The currency defaults to PLN and the country to PL. The rate definition is
 * looked up by status, percent and country. Amounts are applied according to the configured
 * VATCalculationMethod. Optional kind, deduction, activity and POV-definition fields are applied
 * only when supplied. A zero gross amount skips the line with a warning.
 */
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.EwidencjaVat;
using Soneta.Types;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class PozycjaVat : ImportItem
    {
        public decimal Stawka { get; set; }

        public int Status { get; set; }

        public decimal Netto { get; set; }

        public decimal Vat { get; set; }

        public decimal Brutto { get; set; }

        public int Rodzaj { get; set; }

        public int Odliczenia { get; set; }

        /// <summary>
        /// Nazwa definicji POV
        /// </summary>
        public string DefinicjaPov { get; set; }

        /// <summary>
        /// Data powstania obowiązku
        /// </summary>
        public Date DataPov { get; set; }

        /// <summary>
        /// rodzaj działalności gospodarczej
        /// </summary>
        public int DzialalnoscGospodarcza { get; set; }

        /// <summary>
        /// Kod kraju źródłowego rozpoznania stawki VAT
        /// </summary>
        public string KodKrajuVAT { get; set; }

        /// <summary>
        /// kod waluty pozycji VAT
        /// </summary>
        public string WalutaPozycji { get; set; }

        /// <summary>
        /// -1 marks "not supplied", and those fields then keep the element's own values.
        /// </summary>
        public PozycjaVat() : base(ImportItemType.Vat)
        {
            this.Rodzaj = -1;
            this.Odliczenia = -1;
            this.DzialalnoscGospodarcza = -1;
        }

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
            var vat = ImportImplementation(context);
            ImportRow(context, vat);
            return vat;
        }

        private ElemEwidencjiVAT ImportImplementation(ImportContext context)
        {
            var ewidencja = context.BusinessContext.Ewidencja as VATEwidencja;

            if (ewidencja == null)
                throw new ArgumentOutOfRangeException("context", "Brak ewidencji VAT w kontekście importu");

            var session = ewidencja.Session;

            // The defaults are written back into the item's own properties, so the later messages
            // show PLN/PL.
            if (string.IsNullOrEmpty(WalutaPozycji))
                WalutaPozycji = "PLN";

            if (string.IsNullOrEmpty(KodKrajuVAT))
                KodKrajuVAT = "PL";

            // Looked up by two-letter country code; an unknown code throws before any amounts are
            // built.
            var kraj = StaticsCoreModule.GetCore(session).KrajeTbl.WgKodu2[KodKrajuVAT];

            if (kraj == null)
                throw new Exception("Nie odnaleziono kraju o kodzie '" + KodKrajuVAT + "'.");

            var netto = new Currency(this.Netto, WalutaPozycji);
            var vat = new Currency(this.Vat, WalutaPozycji);
            var brutto = new Currency(this.Brutto, WalutaPozycji);

            // Only gross is checked: a zero Brutto skips the line even when net or VAT is
            // non-zero, and the document is left unmarked as VAT-liable.
            if (this.Brutto == decimal.Zero)
            {
                ImportContext.WriteLog("Ostrzeżenie - dokument {0} z dnia {1} posiada zerowe kwoty w stawce {2}{3}", ewidencja.NumerDokumentu, ewidencja.DataDokumentu, Stawka, KodKrajuVAT);
                return null;
            }

            if (!ewidencja.PodlegaVAT)
                ewidencja.PodlegaVAT = true;

            ElemEwidencjiVAT elem;
            // Only sale and purchase VAT registers can take a line. Any other type throws, and no
            // element has been added by then.
            switch (NagEwidencjiVATAkcyzy.GetTypEwidecjiVAT(ewidencja.Typ))
            {
                case TypEwidencjiVAT.Sprzedaz:
                    elem = session.AddRow(new ElemEwidencjiVATSprzedaz(ewidencja));
                    break;
                case TypEwidencjiVAT.Zakup:
                    elem = session.AddRow(new ElemEwidencjiVATZakup(ewidencja));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("context", $"Nie można zaimportować pozycji VAT dla typu ewidencji VAT: {NagEwidencjiVATAkcyzy.GetTypEwidecjiVAT(ewidencja.Typ)}");
            }

            // A 0% rate with exempt status is switched to taxed before the definition lookup, and
            // a warning is logged.
            if (this.Stawka == decimal.Zero && this.Status == (int)StatusStawkiVat.Zwolniona)
            {
                this.Status = (int)StatusStawkiVat.Opodatkowana;
                ImportContext.WriteLog("Ostrzeżenie - dokonano automatycznie zmiany stawki VAT z: 0% zaniżona na: 0% opodatkowana.");
            }

            // The file rate is a whole percent, so 23 becomes Percent 0.23. A missing
            // status/rate/country combination throws.
            var vatDef = StaticsCoreModule.GetCore(session).DefStawekVat[(StatusStawkiVat)this.Status, new Percent(this.Stawka / 100m), kraj, false];
            if (vatDef == null)
                throw new Exception($"Nie znaleziono definicji stawki VAT w wysokości {Stawka}%{KodKrajuVAT} typu '{(StatusStawkiVat)this.Status}'.");

            elem.DefinicjaStawki = vatDef;
            // "stawkanetto" sets only Netto, and "stawkanettovat" sets net and VAT. Anything else,
            // including a missing setting, passes net, VAT and gross together.
            switch ((context.Settings.VATCalculationMethod ?? "").ToLower())
            {
                case "stawkanetto":
                    elem.Netto = netto;
                    break;

                case "stawkanettovat":
                    elem.UstawWartosci(netto, vat);
                    break;

                default:
                    elem.UstawWartosci(netto, vat, brutto);
                    break;
            }

            if (this.Rodzaj != -1)
                elem.Rodzaj = (RodzajZakupuVAT)this.Rodzaj;

            if (this.DzialalnoscGospodarcza != -1)
                elem.DzialalnoscGosp = (DzialalnoscGospodarcza)this.DzialalnoscGospodarcza;

            if (this.Odliczenia != -1)
                elem.Odliczenia = (OdliczeniaVAT)this.Odliczenia;

            // The POV definition is looked up for this element's type using the translated name;
            // the error message shows the name from the file.
            if (!string.IsNullOrEmpty(DefinicjaPov))
            {
                var definicjaPov = 
                    StaticsEwidencjaVatModule.GetEwidencjaVat(session).DefinicjePOVAT.WgKodu[
                            DefinicjaPowstaniaObowiazkuVAT.Convert(elem.Typ),
                            context.Settings.Translate("Definicja POV", DefinicjaPov)
                    ];

                if (definicjaPov == null)
                    throw new Exception("Nie znaleziono definicji POV o nazwie " + DefinicjaPov);

                elem.DefinicjaPowstaniaObowiazku = definicjaPov;

                // The obligation date is copied only when the element shows that field.
                if (elem.IsVisibleDataPowstania())
                    elem.DataPowstania = DataPov;
            }

            SetGrupaMPP(ewidencja, elem);

            return elem;
        }

        /// <summary>
        /// Puts the line into Grupa32 when the document has an import-of-services or Wnt VAT
        /// procedure whose symbol is "MPP".
        /// </summary>
        private static void SetGrupaMPP(VATEwidencja ewidencja, ElemEwidencjiVATAkcyzy elem)
        {
            if (ewidencja.Module.RelProceduryVAT.WgDokument[ewidencja]
                .FirstOrDefault(x => (x.Procedura.Typ == TypProceduryVAT.Import_uslug || x.Procedura.Typ == TypProceduryVAT.Wnt) && x.Procedura.Symbol == "MPP") != null)
            {
                elem.Grupa = GrupaElementuVAT.Grupa32;
            }
        }
    }
}
