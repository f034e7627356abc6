/*
 * Adds one payment to the document currently held in the business context, so an item that puts a
 * payable document there must be imported first. The direction and the signed amounts decide
 * between a receivable (Naleznosc) and a liability (Zobowiazanie). Payment method, due date, cash
 * register and currency amounts are then applied from the file and settings.
 */
using Tellatro.ImportyKsiegowe.ImportSettings;
using Soneta.Business;
using Soneta.Core;
using Soneta.Kasa;
using System;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class Platnosc : ImportItem
    {
        public string PodmiotKod { get; set; }

        public string SposobPlatnosci { get; set; }

        public string EwidencjaESP { get; set; }

        public Soneta.Types.Date Termin { get; set; }

        public decimal Kwota { get; set; }

        public string KwotaSymbol { get; set; }

        public decimal KwotaWaluta { get; set; }

        public string KwotaWalutaSymbol { get; set; }

        public KierunekPlatnosci Kierunek { get; set; }

        public TypPodmiotu TypPodmiotu { get; set; }

        public bool DomyslneWarunkiPlatnosci { get; set; }

        public Platnosc() : base(ImportItemType.Platnosc)
        {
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
            var platnosc = ImportImplementation(context);
            ImportRow(context, platnosc);
            return platnosc;
        }

        private Soneta.Kasa.Platnosc ImportImplementation(ImportContext context)
        {
            var ewidencja = context.BusinessContext.Ewidencja as IDokumentPlatny;

            if (ewidencja == null)
                throw new ArgumentOutOfRangeException("context", "Kontekst importu nie zawiera ewidencji płatnej");

            var kierunek = Kierunek;
            // An unset direction falls back to the document's own direction when the document
            // exposes one.
            if (kierunek == default(KierunekPlatnosci) && ewidencja is IDokumentPlatny2)
                kierunek = ((IDokumentPlatny2)ewidencja).Kierunek;

            // Przychod keeps the file sign and any other direction negates it. For example, a
            // non-Przychod direction with Kwota 100 gives -100, hence a Zobowiazanie of 100.
            decimal kwota = kierunek == KierunekPlatnosci.Przychod ? Kwota : -Kwota;
            decimal kwotaWaluta = kierunek == KierunekPlatnosci.Przychod ? KwotaWaluta : -KwotaWaluta;

            // When both amounts are zero, no payment row is created.
            if (kwota == 0 && kwotaWaluta == 0)
                return null;

            Soneta.Kasa.Platnosc platnosc;
            // A positive value in either currency makes it a receivable. The sign is decided here,
            // and only then are the amounts made absolute.
            if (kwota > 0 || kwotaWaluta > 0)
                platnosc = new Naleznosc(ewidencja);
            else
                platnosc = new Zobowiazanie(ewidencja);

            kwota = Math.Abs(kwota);
            kwotaWaluta = Math.Abs(kwotaWaluta);

            var kasaModule = KasaModule.GetInstance(ewidencja);
            kasaModule.Platnosci.AddRow(platnosc);

            platnosc.Podmiot = ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod);

            // With default terms requested, the payment method and Termin from the file are both
            // ignored.
            if (!DomyslneWarunkiPlatnosci)
            {
                var resolvedName = context.Settings.Translate("Definicja płatności", SposobPlatnosci);
                var sposobZap = kasaModule.SposobyZaplaty.WgNazwy[resolvedName];
                if (sposobZap == null)
                    throw new Exception($"Nie znaleziono sposobu zapłaty o nazwie {resolvedName}");

                platnosc.SposobZaplaty = sposobZap;
                platnosc.Termin = Termin;
            }

            if (!string.IsNullOrEmpty(EwidencjaESP))
                platnosc.EwidencjaSP = EwidencjaSrodkowPienieznych.ESPFromSymbol(context, EwidencjaESP);

            // Tests the file's KwotaWaluta, not the signed copy. When it is non-zero, the payment
            // is in KwotaWalutaSymbol, and the book amount is set only if Kwota is also non-zero.
            if (KwotaWaluta == decimal.Zero)
            {
                platnosc.Kwota = kwota;
            }
            else
            {
                platnosc.Kwota = new Soneta.Types.Currency(kwotaWaluta, KwotaWalutaSymbol);
                if (kwota != decimal.Zero)
                    platnosc.KwotaKsiegi = kwota;
            }

            return platnosc;
        }
    }
}
