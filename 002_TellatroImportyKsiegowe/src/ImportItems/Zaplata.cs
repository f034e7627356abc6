/*
 * Turns one imported payment record into an inflow or outflow row of the cash report register held
 * by the import context. Import builds the row in ImportImplementation and then hands it to
 * ImportRow. The row is added to the Kasa module's payment table first, and its fields are filled
 * afterwards, including a number rule taken from its own cash register. Integer flags count as
 * true only when they equal 1. A zero optional amount is left unset.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using System;
    using ImportSettings;
    using Soneta.Business;
    using Soneta.Core;
    using Soneta.Kasa;
    using Soneta.Types;

    public abstract class Zaplata : ImportItem
    {
        public string Numer { get; set; }
        public Date Data { get; set; }
        public int Zwrot { get; set; }
        public int PodlegaRozliczeniu { get; set; }
        public string PodmiotKod { get; set; }
        public string SposobPlatnosci { get; set; }
        public decimal Kwota { get; set; }
        public string KwotaWaluta { get; set; }
        public decimal KwotaRaportu { get; set; }
        public string KwotaRaportuWaluta { get; set; }
        public decimal KwotaKsiegi { get; set; }
        public string ZaplataZa { get; set; }
        public string Opis { get; set; }
        public TypPodmiotu TypPodmiotu { get; set; }

        public override bool ForceSave
        {
            get { return false; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        protected Zaplata(ImportItemType itemType) : base(itemType)
        {
        }

        public override Row Import(ImportContext context)
        {
            var zaplata = this.ImportImplementation(context);
            this.ImportRow(context, zaplata);
            return zaplata;
        }

        private Soneta.Kasa.Zaplata ImportImplementation(ImportContext context)
        {
            var raport = context.BusinessContext.Ewidencja as RaportESPEwidencja;

            if (raport == null)
            {
                throw new ArgumentOutOfRangeException("context", "Kontekst importu nie zawiera ewidencji raportu ESP");
            }

            // The Wplata item type gives a WplataEwidencja. Every other type, Wyplata included,
            // gives a WyplataEwidencja.
            var zaplata = this.ItemType == ImportItemType.Wplata ? (Soneta.Kasa.Zaplata)new WplataEwidencja(raport) : new WyplataEwidencja(raport);

            var kasaModule = KasaModule.GetInstance(context);
            kasaModule.Zaplaty.AddRow(zaplata);

            // Numer is copied only for cash registers. Bank statement payments keep whatever
            // number the row already has.
            if (zaplata.EwidencjaSP.Typ == TypEwidencjiSP.Kasowa)
            {
                zaplata.NumerDokumentu = Numer;
            }

            zaplata.DataDokumentu = Data;
            zaplata.Zwrot = Zwrot == 1;
            zaplata.Rozliczana = PodlegaRozliczeniu == 1;
            zaplata.Podmiot = ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod);
            // SposobPlatnosci is first mapped through the settings translation named Definicja
            // płatności. If no payment method has the mapped name, the whole item throws.
            var definicjaPlatnosci = context.Settings.Translate("Definicja płatności", SposobPlatnosci);
            var sposobZaplaty =
                kasaModule.SposobyZaplaty.WgNazwy[
                    definicjaPlatnosci];
            if (sposobZaplaty == null)
            {
                throw new Exception(string.Format("Nie znaleziono sposobu zapłaty o nazwie {0}", definicjaPlatnosci));
            }

            zaplata.SposobZaplaty = sposobZaplaty;
            zaplata.Kwota = new Currency(Kwota, KwotaWaluta);

            // For example, Kwota 100 in EUR with KwotaRaportu 0 sets only Kwota. A nonzero
            // KwotaKsiegi is set without a currency symbol.
            if (KwotaRaportu != Decimal.Zero)
            {
                zaplata.KwotaRaportu = new Currency(KwotaRaportu, KwotaRaportuWaluta);
            }

            if (KwotaKsiegi != Decimal.Zero)
            {
                zaplata.WartoscWgKursu = new Currency(KwotaKsiegi);
            }

            zaplata.NumeryDokumentow = ZaplataZa;
            zaplata.Opis = Opis;

            return zaplata;
        }
    }
}
