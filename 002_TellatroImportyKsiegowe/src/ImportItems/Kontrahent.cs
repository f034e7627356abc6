/*
 * Imports one counterparty row from the file, reusing an existing CRM counterparty where possible
 * and otherwise creating one. Lookup runs first by code (the import's business-context cache, then
 * the CRM code index) and, when that gives nothing usable, by the normalised EU VAT number built
 * from Nip. The chosen counterparty is registered under the file code in the business context, so
 * later items in the same import resolve it through Znajdz. The file's address data is published
 * as DaneKontrahenta. Stored fields are overwritten only for new counterparties, or when both the
 * settings and the record allow updates on import.
 */
using Tellatro.ImportyKsiegowe.ImportSettings;
using Soneta.Business;
using Soneta.Core;
using Soneta.CRM;
using System;
using System.Collections.Generic;
using System.Linq;
using CRM = Soneta.CRM;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public sealed class Kontrahent : ImportItem
    {
        public Kontrahent() : base(ImportItemType.Kontrahent)
        { }

        public string Kod { get; set; }
        public string Nip { get; set; }
        public string Nazwa { get; set; }
        public int Rodzaj { get; set; }
        public int Status { get; set; }
        public string Ulica { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        public string Kraj { get; set; }
        public string Poczta { get; set; }
        public string PelnyAdres { get; set; }
        public string KorespondencjaNazwa { get; set; }
        public string KorespondencjaUlica { get; set; }
        public string KorespondencjaKodPocztowy { get; set; }
        public string KorespondencjaMiejscowosc { get; set; }
        public string KorespondencjaKraj { get; set; }
        public string KorespondencjaPoczta { get; set; }

        /// <summary>
        /// Normalised form of Nip used for matching. It is never null; an empty or null Nip gives
        /// "".
        /// </summary>
        public string EuVat
        {
            get
            {
                return GetBaseEuVat(Nip);
            }
        }

        public override bool ForceSave
        {
            get { return true; }
        }
        public override bool Acceptable
        {
            get { return false; }
        }

        /// <summary>
        /// Finds or creates the CRM row first, then passes it to the base ImportRow.
        /// </summary>
        public override Row Import(ImportContext context)
        {
            var kontrahent = ImportImplementation(context);
            ImportRow(context, kontrahent);
            return kontrahent;
        }

        /// <summary>
        /// Returns null for a null code. The special code "!INCYDENTALNY" maps straight to the
        /// module's incidental counterparty. A counterparty found either way is passed through
        /// Tools.Zamiennik before it is returned.
        /// </summary>
        public static CRM.Kontrahent Znajdz(ImportContext context, string kod)
        {
            var session = context.Session.Session;
            var businessContext = context.BusinessContext;
            var settings = context.Settings;

            if (kod == null)
                return null;

            if (kod == "!INCYDENTALNY")
                return CRMModule.GetInstance(session).Kontrahenci.Incydentalny;

            // The per-import cache comes first, so a counterparty registered earlier under this
            // code wins over the database index.
            var znaleziony = businessContext.KontrahenciZnajdzWgKodow(kod);
            
            // With CancelIdentyficationByCode set, only counterparties cached in this import are
            // matched by code.
            if (znaleziony == null && !settings.CancelIdentyficationByCode)
                znaleziony = CRMModule.GetInstance(session).Kontrahenci.WgKodu[kod];

            if (znaleziony != null)
            {
                znaleziony = (CRM.Kontrahent)Soneta.Core.Tools.Zamiennik(znaleziony);
            }

            return znaleziony;
        }

        /// <summary>
        /// Exact match on the stored EuVAT index key; the list is empty when nothing matches.
        /// </summary>
        public static IList<CRM.Kontrahent> ZnajdzPoEuVat(ImportContext context, string euvat)
        {
            return CRMModule.GetInstance(context.Session)
                .Kontrahenci.WgEuVAT[euvat]
                .CreateView()
                .Cast<CRM.Kontrahent>()
                .ToList();
        }
        /// <summary>
        /// A blocked counterparty found by code is treated like no match, so the EU VAT search
        /// still runs and may replace it.
        /// </summary>
        private CRM.Kontrahent ImportImplementation(ImportContext context)
        {
            var businessContext = context.BusinessContext;
            var settings = context.Settings;

            var kontrahent = Znajdz(context, Kod);

            if (kontrahent != null && !kontrahent.Blokada)
            {
                // An incidental counterparty returns at once: no VAT check, no DaneKontrahenta and
                // no field update.
                if (kontrahent.JestIncydentalny)
                {
                    //Kontrahent incydentalny
                    return kontrahent;
                }
                var euVat = GetBaseEuVat(kontrahent.EuVAT);

                // A differing VAT number only logs a warning; the counterparty found by code is
                // still used.
                if (euVat != EuVat)
                    ImportContext.WriteLog(
                        "Ostrzeżenie - kontrahent o kodzie {0} posiada inny EuVAT {1} niz w pliku importowym {2} (NIP:{3})", kontrahent.Kod, euVat, EuVat, Nip);
            }
            else if (EuVat != "")
            {
                // Letter-prefixed numbers keep their spacing if that exact key exists. Otherwise
                // dashes and spaces are stripped, e.g. "123 456 78 90" becomes "1234567890".
                var kontrahenci = (ZnajdzPoEuVat(context, GetBaseEuVat(context, EuVat)));

                foreach (var nKontrahent in kontrahenci)
                {
                    var postInfo = "";

                    if (!nKontrahent.Blokada)
                    {

                        // "skip"/"pomin" rejects every candidate, which turns VAT matching off.
                        // "miejscowosckodpocztowy" also requires the same city and postal code,
                        // ignoring case. Empty or null accepts any candidate. Any other value
                        // throws, but only once an unblocked candidate is reached.
                        switch ((settings.EuVATSearchKey ?? "").ToLower())
                        {
                            case "skip":
                            case "pomin":
                                continue;

                            case "miejscowosckodpocztowy":
                                if (!string.Equals(nKontrahent.Adres.Miejscowosc, Miejscowosc, StringComparison.CurrentCultureIgnoreCase) ||
                                !string.Equals(nKontrahent.Adres.KodPocztowyS, KodPocztowy, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    continue;
                                }

                                postInfo = $" {settings.EuVATSearchKey}: {Miejscowosc}, {KodPocztowy}";
                                break;

                            case "":
                                break;

                            default:
                                throw new Exception($"Nieobsługiwana wartość '{settings.EuVATSearchKey}' pola 'EuVATSearchKey' w pliku konfiguracyjnym");
                        }

                        // The first accepted candidate becomes the counterparty and is cached
                        // under the file code. Each later accepted candidate only produces a
                        // warning.
                        if (kontrahent == null || kontrahent.Blokada)
                        {
                            businessContext.KontrahenciDodajWgKodu(Kod, nKontrahent);
                            kontrahent = nKontrahent;
                        }
                        else
                        {
                            ImportContext.WriteLog(
                            "Ostrzeżenie - Podczas dodawania kontrahenta {0} NIP:{1} EuVAT:{2}{4} znaleziono w bazie rekordy o identycznym EuVAT: {3}", Kod, Nip, EuVat, nKontrahent.Kod, postInfo);
                        }
                    }
                }
            }

            // Reached when the only counterparty found is blocked: the code matched a blocked
            // record and no unblocked VAT candidate replaced it.
            if (kontrahent != null && kontrahent.Blokada)
                throw new Exception($"Jedynym odnalezionym w bazie kontrahentem ({Kod} - {Nip}) jest kontrahent o kodzie {kontrahent.Kod}, ale jest on zablokowany");

            // The file's address data is published before the early return, so it is available
            // even when the stored record is left unchanged.
            businessContext.DaneKontrahenta = ToDnKontrahenta();
            // An existing counterparty is updated only when UpdateKontrahent is on and its own
            // AktualizacjaPrzyImporcie flag is set.
            if ((kontrahent != null) && (!settings.UpdateKontrahent || !kontrahent.AktualizacjaPrzyImporcie))
            {
                return kontrahent;
            }

            if (kontrahent == null)
            {
                // A new counterparty is added to the table and cached under the file code before
                // any field is set.
                kontrahent = new CRM.Kontrahent();
                CRMModule.GetInstance(context.Session).Kontrahenci.AddRow(kontrahent);

                businessContext.KontrahenciDodajWgKodu(Kod, kontrahent);
                // New counterparties get AktualizacjaPrzyImporcie, so a later import with
                // UpdateKontrahent on can rewrite them.
                kontrahent.AktualizacjaPrzyImporcie = true;

                // With identification by code cancelled, the file code is not stored on the
                // record; it stays only in the per-import cache.
                if (!settings.CancelIdentyficationByCode)
                {
                    kontrahent.Kod = Kod;
                }
            }

            // Bit 1 selects the entity status, and bits 8 and 16 select the VAT-payer flag. For
            // example, Status 17 gives Finalny and PodatnikVAT true. For 0 or 24 the VAT flag is
            // left unchanged.
            int statusBase = Status & 1;
            int statusVat = Status & 24;

            switch (statusVat)
            {
                case 8:
                    kontrahent.PodatnikVAT = false;
                    break;

                case 16:
                    kontrahent.PodatnikVAT = true;
                    break;
            }

            switch (statusBase)
            {
                case 0:
                    kontrahent.StatusPodmiotu = StatusPodmiotu.PodmiotGospodarczy;
                    break;

                case 1:
                    kontrahent.StatusPodmiotu = StatusPodmiotu.Finalny;
                    break;
            }

            // Any Rodzaj other than 0, 1 or 2 throws, even after a new row has already been added.
            switch (Rodzaj)
            {
                case 0:
                    kontrahent.RodzajPodmiotu = RodzajPodmiotu.Krajowy;
                    break;

                case 1:
                    kontrahent.RodzajPodmiotu = RodzajPodmiotu.Eksportowy;
                    break;

                case 2:
                    kontrahent.RodzajPodmiotu = RodzajPodmiotu.Unijny;
                    break;

                default:
                    throw new Exception($"Nieznana wartość pola rodzaj kontrahenta {Rodzaj}");
            }

            kontrahent.Nazwa = Nazwa;
            // EuVAT is stored from the raw Nip, not from the normalised EuVat.
            kontrahent.EuVAT = Nip;

            // The full address is parsed first, so each non-blank single field below overrides the
            // part parsed from it.
            if (!String.IsNullOrWhiteSpace(PelnyAdres))
                kontrahent.Adres.Parse(PelnyAdres);

            if (!String.IsNullOrWhiteSpace(Ulica))
                kontrahent.Adres.ParseUlicaNumer(Ulica);

            if (!String.IsNullOrWhiteSpace(Miejscowosc))
                kontrahent.Adres.Miejscowosc = Miejscowosc;

            if (!String.IsNullOrWhiteSpace(Poczta))
                kontrahent.Adres.Poczta = Poczta;

            if (!String.IsNullOrWhiteSpace(Kraj))
                kontrahent.Adres.Kraj = Kraj;

            if (!String.IsNullOrWhiteSpace(KodPocztowy))
                kontrahent.Adres.KodPocztowyS = KodPocztowy;

            // Correspondence fields are always overwritten; null becomes "" and clears the stored
            // value.
            kontrahent.KorespondencjaNazwaFirmy = KorespondencjaNazwa ?? "";
            kontrahent.AdresDoKorespondencji.ParseUlicaNumer(KorespondencjaUlica ?? "");
            kontrahent.AdresDoKorespondencji.Miejscowosc = KorespondencjaMiejscowosc ?? "";
            kontrahent.AdresDoKorespondencji.Poczta = KorespondencjaPoczta ?? "";
            kontrahent.AdresDoKorespondencji.Kraj = KorespondencjaKraj ?? "";
            kontrahent.AdresDoKorespondencji.KodPocztowyS = KorespondencjaKodPocztowy ?? "";

            // Published again with the same file data after the update.
            businessContext.DaneKontrahenta = ToDnKontrahenta();
            return kontrahent;
        }

        /// <summary>
        /// A null or empty argument gives the empty string, as no VAT number.
        /// </summary>
        private static string GetBaseEuVat(string euvat)
        {
            // A letter-prefixed value is only trimmed ("PL123-45" stays "PL123-45"). Others are
            // trimmed and lose dashes ("123-456" becomes "123456"), but spaces are kept.
            if (!string.IsNullOrEmpty(euvat) && char.IsLetter(euvat[0]))
                return euvat.Trim();
            else if (!string.IsNullOrEmpty(euvat))
                return euvat.Trim().Replace("-", "");
            else
                return "";
        }
        /// <summary>
        /// Unlike the one-argument form, this also removes spaces, and keeps a letter-prefixed
        /// value as given only when the database already holds that exact key.
        /// </summary>
        private static string GetBaseEuVat(ImportContext context, string euvat)
        {
            if (context != null && !string.IsNullOrEmpty(euvat) && char.IsLetter(euvat[0]) && ZnajdzPoEuVat(context, euvat.Trim()).Count != 0)
                return euvat.Trim();
            else if (euvat != "")
                return euvat.Trim().Replace("-", "").Replace(" ", "");
            else
                return euvat;
        }

        /// <summary>
        /// Only the main address fields from the file go in; correspondence data and Kod are not
        /// included.
        /// </summary>
        private DnKontrahenta ToDnKontrahenta()
        {
            return
                new DnKontrahenta(){
                    KodPocztowy = KodPocztowy,
                    Kraj = Kraj,
                    Miejscowosc = Miejscowosc,
                    Nazwa = Nazwa,
                    Nip = Nip,
                    Poczta = Poczta,
                    Ulica = Ulica
                };
        }
    }
}
