/*
 * Imports trade documents as VAT register entries. The item kind chooses purchase or sales for
 * both the duplicate lookup and the new document. AfterImport then sets the entity, operation
 * date, correction, POV definition, contractor data from the file and value. The concrete classes
 * differ only in the kind they pass to the base constructor.
 */
using System;
using Soneta.Business;
using Soneta.Core;
using Soneta.EwidencjaVat;
using Soneta.Types;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// Trade document registered in the VAT register: purchases in the purchase register, the
    /// other kinds in the sales register.
    /// </summary>
    public abstract class DokumentHandlowy : EwidencjaItem
    {
        protected DokumentHandlowy(ImportItemType itemType) : base(itemType)
        {
        }

        public string NrKorygowanego { get; set; }
        public Date DataOperacji { get; set; }
        public string DefinicjaPov { get; set; }
        public Date DataPov { get; set; }

        private bool Zakup
        {
            // True only for FakturaZakupu and FwNaliczony; FakturaSprzedazy and FwNalezny give
            // false and go to the sales side.
            get { return ItemType == ImportItemType.FakturaZakupu || ItemType == ImportItemType.FwNaliczony; }
        }

        protected override DokEwidencji Create(ImportContext context)
        {
            return Zakup ? (DokEwidencji)new ZakupEwidencja() : new SprzedazEwidencja();
        }

        protected override DokEwidencji Find(ImportContext context)
        {
            // The type must match, so a sales entry with the same number and date does not count
            // as a duplicate of a purchase.
            var typ = Zakup ? TypDokumentu.ZakupEwidencja : TypDokumentu.SprzedażEwidencja;
            var podmiot = ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod);
            // A document with the same number and date but another entity is not a duplicate
            // either.
            return FindEwidencja<VATEwidencja>(context, Numer, Data, ewid => ewid.Typ == typ && ewid.Podmiot == podmiot);
        }

        protected override void AfterImport(ImportContext context, DokEwidencji ewidencja)
        {
            var vat = (VATEwidencja)ewidencja;
            // The entity is resolved by its type: Pracownik looks up an employee, any other type a
            // contractor.
            vat.Podmiot = ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod);

            // Date.Empty means the file gave no operation date, so the document keeps its own.
            if (DataOperacji != Date.Empty)
                vat.DataOperacji = DataOperacji;

            // A non-empty corrected number is what marks the entry as a correction.
            if (!string.IsNullOrEmpty(NrKorygowanego))
            {
                vat.Korekta = true;
                vat.NumerKorygowanego = NrKorygowanego;
            }

            if (!string.IsNullOrEmpty(DefinicjaPov))
            {
                // The name from the file is mapped through the "Definicja POV" translation first.
                var nazwa = context.Settings.Translate("Definicja POV", DefinicjaPov);
                // The lookup key is the VAT register kind derived from the document type, plus the
                // translated name.
                var definicjaPov = StaticsEwidencjaVatModule.GetEwidencjaVat(vat.Session).DefinicjePOVAT.WgKodu[
                    DefinicjaPowstaniaObowiazkuVAT.Convert(NagEwidencjiVATAkcyzy.GetTypEwidecjiVAT(vat.Typ)), nazwa];
                // The message shows the name as written in the file, not the translated one.
                if (definicjaPov == null)
                    throw new Exception("Nie znaleziono definicji POV o nazwie " + DefinicjaPov);

                vat.DefinicjaPowstaniaObowiazku = definicjaPov;
                // DataPov is written only together with a definition.
                vat.DataPowstania = DataPov;
            }

            // Contractor data read from the file (KON or DKON) replace the contractor's own data
            // on the document when the settings ask for it.
            var dane = context.BusinessContext.DaneKontrahenta;
            // The data come from a DnKontrahenta item read earlier, which stores itself in the
            // business context.
            if (context.Settings.UseContractorDataFromFile && dane != null)
            {
                vat.DaneKontrahenta.Nazwa = dane.Nazwa;
                // The file's Nip goes to the EU VAT number field.
                vat.DaneKontrahenta.EuVAT = dane.Nip;
                // Missing address parts become empty strings; street and number are parsed from
                // one text.
                vat.DaneKontrahenta.Adres.ParseUlicaNumer(dane.Ulica ?? "");
                vat.DaneKontrahenta.Adres.KodPocztowyS = dane.KodPocztowy ?? "";
                vat.DaneKontrahenta.Adres.Miejscowosc = dane.Miejscowosc ?? "";
                vat.DaneKontrahenta.Adres.Poczta = dane.Poczta ?? "";
                vat.DaneKontrahenta.Adres.Kraj = dane.Kraj ?? "";
            }

            // The value is set last, from Wartosc and WartoscSymbol.
            SetWartosc(vat);
        }
    }

    public class FakturaSprzedazy : DokumentHandlowy
    {
        public FakturaSprzedazy() : base(ImportItemType.FakturaSprzedazy)
        {
        }
    }

    public class FakturaZakupu : DokumentHandlowy
    {
        public FakturaZakupu() : base(ImportItemType.FakturaZakupu)
        {
        }
    }

    /// <summary>
    /// Internal VAT invoice: the output-VAT kind goes to the sales register, the input-VAT kind to
    /// the purchase register.
    /// </summary>
    public abstract class DokumentWewnetrzny : DokumentHandlowy
    {
        /// <summary>
        /// Adds no behaviour; the register side follows from the kind passed in.
        /// </summary>
        protected DokumentWewnetrzny(ImportItemType itemType) : base(itemType)
        {
        }
    }

    public class DokumentWewnetrznyVatNalezny : DokumentWewnetrzny
    {
        public DokumentWewnetrznyVatNalezny() : base(ImportItemType.FwNalezny)
        {
        }
    }

    public class DokumentWewnetrznyVatNaliczony : DokumentWewnetrzny
    {
        public DokumentWewnetrznyVatNaliczony() : base(ImportItemType.FwNaliczony)
        {
        }
    }
}
