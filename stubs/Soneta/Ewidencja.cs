// Stand-in for the host ERP: registered documents and what the accounting imports touch. Branches,
// document definitions and documents (Soneta.Core), VAT registers (Soneta.EwidencjaVat), cash and
// payments (Soneta.Kasa), accounting periods and pre-posting (Soneta.Ksiega), contractors
// (Soneta.CRM), employees (Soneta.Kadry), project budgets (Soneta.Zadania). Only what the add-ons call.
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Config;
using Soneta.EwidencjaVat;
using Soneta.Kasa;
using Soneta.Types;
using Soneta.Zadania.Budzetowanie;

namespace Soneta.Core
{
    public enum TypDokumentu { SprzedażEwidencja, ZakupEwidencja, RaportESPKasowy, RaportESPBankowy, PK = 4, Inny }

    public enum TypEwidencji { Sprzedaż, Zakup, PK = 4 }

    public enum StanEwidencji { Bufor, Zaakceptowany, Zaksięgowany }

    public enum TypPodmiotu { Kontrahent, Pracownik }

    public enum KierunekPlatnosci { Brak, Przychod, Rozchod }

    public enum StatusPodmiotu { PodmiotGospodarczy, Finalny }

    public enum RodzajPodmiotu { Krajowy, Eksportowy, Unijny }

    public enum StatusStawkiVat { Zwolniona, Opodatkowana, NiePodlega }

    public interface IPodmiot
    {
        string Kod { get; }
        string Nazwa { get; }
    }

    public interface IZrodloOpisuAnalitycznego : IRow { }

    public static partial class Tools
    {
        /// <summary>The row that stands in for a merged row; here every row stands for itself.</summary>
        public static object Zamiennik(object row) => row;
    }

    public partial class Numeracja
    {
        internal Numeracja(string numerPelny) { NumerPelny = numerPelny; }
        public string NumerPelny { get; }
        public override string ToString() => NumerPelny;
    }

    public partial class Adres
    {
        public string Ulica { get; set; } = "";
        public string NrDomu { get; set; } = "";
        public string NrLokalu { get; set; } = "";
        public string KodPocztowyS { get; set; } = "";
        public string Miejscowosc { get; set; } = "";
        public string Poczta { get; set; } = "";
        public string Kraj { get; set; } = "";

        /// <summary>"Polna 1/2" gives the street, house and flat numbers.</summary>
        public void ParseUlicaNumer(string text)
        {
            var match = System.Text.RegularExpressions.Regex.Match(text.Trim(), @"^(.*?)\s+(\d+\w*)(?:/(\w+))?$");
            Ulica = match.Success ? match.Groups[1].Value : text.Trim();
            NrDomu = match.Success ? match.Groups[2].Value : "";
            NrLokalu = match.Success ? match.Groups[3].Value : "";
        }

        /// <summary>"Polna 1/2, 00-001 Warszawa" gives the street and the town with its postal code.</summary>
        public void Parse(string text)
        {
            var parts = text.Split(',');
            ParseUlicaNumer(parts[0]);
            if (parts.Length < 2) return;
            var town = parts[1].Trim().Split(new[] { ' ' }, 2);
            KodPocztowyS = town[0];
            Miejscowosc = town.Length > 1 ? town[1] : "";
        }

        public override string ToString() => $"{Ulica} {NrDomu}, {KodPocztowyS} {Miejscowosc}".Trim();
    }

    public partial class OddzialFirmy : GuidedRow
    {
        public string Symbol { get => Get<string>(); set => Set(value); }
        public override string ToString() => Symbol;
    }

    /// <summary>A definition of registered documents, found by its symbol.</summary>
    public partial class DefEwidencji : GuidedRow
    {
        public string Symbol { get => Get<string>(); set => Set(value); }
        public override string ToString() => Symbol;
    }

    /// <summary>A registered document (VAT register, cash report, PK, other).</summary>
    public abstract partial class DokEwidencji : GuidedRow, IZrodloOpisuAnalitycznego
    {
        public abstract TypDokumentu Typ { get; }
        public DefEwidencji Definicja { get => Get<DefEwidencji>(); set => Set(value); }
        public OddzialFirmy Oddzial { get => Get<OddzialFirmy>(); set => Set(value); }
        public string NumerDokumentu { get => Get<string>(); set => Set(value); }
        public string NumerDodatkowy { get => Get<string>(); set => Set(value); }
        public Date DataDokumentu { get => Get<Date>(); set => Set(value); }
        public Date DataWplywu { get => Get<Date>(); set => Set(value); }
        public string Opis { get => Get<string>(); set => Set(value); }
        public StanEwidencji Stan { get => Get<StanEwidencji>(); set => Set(value); }
        public Currency Wartosc { get => Get<Currency>(); set => Set(value); }
        public IPodmiot Podmiot { get => Get<IPodmiot>(); set => Set(value); }
        public ProceduraVAT TypDokumentuJPK { get => Get<ProceduraVAT>(); set => Set(value); }
        public Numeracja Numer => new Numeracja($"{Definicja?.Symbol}/{ID:000000}");
        public CoreModule Module => CoreModule.GetInstance(Session);
        public override string ToString() => $"{Typ} {NumerDokumentu} {DataDokumentu} {Wartosc}";
    }

    /// <summary>Other registered documents, such as warehouse documents.</summary>
    public partial class InnaEwidencja : DokEwidencji, IDokumentPlatny
    {
        public override TypDokumentu Typ => TypDokumentu.Inny;
    }

    public partial class Kraj : GuidedRow
    {
        public string Kod2 { get => Get<string>(); set => Set(value); }
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public override string ToString() => Kod2;
    }

    /// <summary>A VAT rate of a country: status and rate, 23% as 23.</summary>
    public partial class DefStawkiVat : GuidedRow
    {
        public StatusStawkiVat Status { get => Get<StatusStawkiVat>(); set => Set(value); }
        public decimal Stawka { get => Get<decimal>(); set => Set(value); }
        public Kraj Kraj { get => Get<Kraj>(); set => Set(value); }
        public override string ToString() => $"{Stawka}% {Status}";
    }

    public partial class StaticsCoreModule
    {
        private readonly Session session;
        private StaticsCoreModule(Session session) { this.session = session; }
        public static StaticsCoreModule GetCore(Session session) => new StaticsCoreModule(session);

        public KrajTable KrajeTbl => (KrajTable)session.Tables["Kraje"];
        public DefStawkiVatTable DefStawekVat => (DefStawkiVatTable)session.Tables["DefStawekVat"];

        public partial class KrajTable : Table
        {
            public Lookup<string, Kraj> WgKodu2 => new Lookup<string, Kraj>(k => Find<Kraj>(r => r.Kod2 == k));
        }

        public partial class DefStawkiVatTable : Table
        {
            public DefStawkiVat this[StatusStawkiVat status, Percent stawka, Kraj kraj, bool zablokowane] =>
                Find<DefStawkiVat>(d => d.Status == status && d.Stawka == stawka.Value * 100 && d.Kraj == kraj);
        }
    }

    /// <summary>An analytic description line of a document (or of another source row).</summary>
    public abstract partial class ElemOpisuAnalitycznego : GuidedRow
    {
        public IZrodloOpisuAnalitycznego Zrodlo { get => Get<IZrodloOpisuAnalitycznego>(); set => Set(value); }
        public string Wymiar { get => Get<string>(); set => Set(value); }
        public string Symbol { get => Get<string>(); set => Set(value); }
        public Currency Kwota { get => Get<Currency>(); set => Set(value); }
        public Currency KwotaDodatkowa { get => Get<Currency>(); set => Set(value); }
        public string Opis { get => Get<string>(); set => Set(value); }
        public IPozycjaBudzProjRow PozycjaBudzProj { get => Get<IPozycjaBudzProjRow>(); set => Set(value); }
    }

    public partial class ElementOpisuEwidencji : ElemOpisuAnalitycznego
    {
        public ElementOpisuEwidencji(DokEwidencji ewidencja) { Zrodlo = ewidencja; }
    }

    public partial class ElementOpisuZrodla : ElemOpisuAnalitycznego
    {
        public ElementOpisuZrodla(IZrodloOpisuAnalitycznego zrodlo) { Zrodlo = zrodlo; }
    }

    public partial class CoreModule
    {
        public OddzialFirmyTable OddzialyFirmy => (OddzialFirmyTable)session.Tables["OddzialyFirmy"];
        public DefEwidencjiTable DefEwidencji => (DefEwidencjiTable)session.Tables["DefEwidencji"];
        public Table DokEwidencja => session.Tables["DokEwidencja"];
        public ProceduraVATTable ProceduryVAT => (ProceduraVATTable)session.Tables["ProceduryVAT"];
        public RelProceduraVATTable RelProceduryVAT => (RelProceduraVATTable)session.Tables["RelProceduryVAT"];

        public partial class CoreConfig
        {
            public OgolneSettings Ogólne => Setting<OgolneSettings>();
            public EwidencjaDokumentowSettings EwidencjaDokumentów => Setting<EwidencjaDokumentowSettings>();
        }

        public partial class OddzialFirmyTable : Table
        {
            public Lookup<string, OddzialFirmy> WgSymbolu => new Lookup<string, OddzialFirmy>(k => Find<OddzialFirmy>(r => r.Symbol == k));
        }

        public partial class DefEwidencjiTable : Table
        {
            public Lookup<string, DefEwidencji> WgSymbolu => new Lookup<string, DefEwidencji>(k => Find<DefEwidencji>(r => r.Symbol == k));
        }

        public partial class ProceduraVATTable : Table
        {
            public Lookup<TypProceduryVAT, string, ProceduraVAT> WgTypu =>
                new Lookup<TypProceduryVAT, string, ProceduraVAT>((t, s) => Find<ProceduraVAT>(r => r.Typ == t && r.Symbol == s));
        }

        public partial class RelProceduraVATTable : Table
        {
            public Lookup<DokEwidencji, IEnumerable<RelProceduraVAT>> WgDokument =>
                new Lookup<DokEwidencji, IEnumerable<RelProceduraVAT>>(d => AllRows.OfType<RelProceduraVAT>().Where(r => r.Dokument == d).ToList());
        }
    }
}

namespace Soneta.Core.Config
{
    public partial class OgolneSettings
    {
        public bool Wielooddziałowość { get; set; }
    }

    public partial class EwidencjaDokumentowSettings
    {
        public ExportOptimaSettings ExportOptima { get; } = new ExportOptimaSettings();
    }

    public partial class ExportOptimaSettings
    {
        public string IdentyfikatorBazyŹródłowej { get; set; } = "";
    }
}

namespace Soneta.EwidencjaVat
{
    public enum TypEwidencjiVAT { Brak, Sprzedaz, Zakup }

    public enum TypProceduryVAT { DostawaTowarów, Usługa, ProceduraSpecjalna, KwotowaDlaWSTO, Import_uslug, Wnt, TypDokumentuSprzedazVAT, TypDokumentuZakupVAT }

    public enum GrupaElementuVAT { Brak, ZakupyDoWSTO, Grupa32 }

    public enum RodzajZakupuVAT { Towary, Srodki, Uslugi }

    public enum DzialalnoscGospodarcza { Opodatkowana, Zwolniona, Mieszana }

    public enum OdliczeniaVAT { Tak, Nie, Warunkowo }

    public partial class ProceduraVAT : GuidedRow
    {
        public TypProceduryVAT Typ { get => Get<TypProceduryVAT>(); set => Set(value); }
        public string Symbol { get => Get<string>(); set => Set(value); }
        public bool Blokada { get => Get<bool>(); set => Set(value); }
        public override string ToString() => Symbol;
    }

    public partial class RelProceduraVAT : GuidedRow
    {
        public RelProceduraVAT() { }
        public RelProceduraVAT(DokEwidencji dokument) { Dokument = dokument; }
        public DokEwidencji Dokument { get => Get<DokEwidencji>(); set => Set(value); }
        public ProceduraVAT Procedura { get => Get<ProceduraVAT>(); set => Set(value); }
    }

    public partial class DaneKontrahentaEwidencji
    {
        public string Nazwa { get; set; }
        public string EuVAT { get; set; }
        public Adres Adres { get; } = new Adres();
    }

    /// <summary>A document of a VAT register: sales or purchases.</summary>
    public abstract partial class VATEwidencja : DokEwidencji, IDokumentPlatny2
    {
        public bool PodlegaVAT { get => Get<bool>(); set => Set(value); }
        public Date DataOperacji { get => Get<Date>(); set => Set(value); }
        public bool Korekta { get => Get<bool>(); set => Set(value); }
        public string NumerKorygowanego { get => Get<string>(); set => Set(value); }
        public DefinicjaPowstaniaObowiazkuVAT DefinicjaPowstaniaObowiazku { get => Get<DefinicjaPowstaniaObowiazkuVAT>(); set => Set(value); }
        public Date DataPowstania { get => Get<Date>(); set => Set(value); }
        public Kraj KrajWydaniaOSS { get => Get<Kraj>(); set => Set(value); }
        public Date DataRozliczeniaOSS { get => Get<Date>(); set => Set(value); }
        public DaneKontrahentaEwidencji DaneKontrahenta { get; } = new DaneKontrahentaEwidencji();
        public NagEwidencjiVAT NagEwidencjiVAT => new NagEwidencjiVAT(this);
        public KierunekPlatnosci Kierunek => Typ == TypDokumentu.ZakupEwidencja ? KierunekPlatnosci.Rozchod : KierunekPlatnosci.Przychod;
    }

    public partial class SprzedazEwidencja : VATEwidencja
    {
        public override TypDokumentu Typ => TypDokumentu.SprzedażEwidencja;
    }

    public partial class ZakupEwidencja : VATEwidencja
    {
        public override TypDokumentu Typ => TypDokumentu.ZakupEwidencja;
    }

    public partial class NagEwidencjiVATAkcyzy
    {
        public static TypEwidencjiVAT GetTypEwidecjiVAT(TypDokumentu typ) =>
            typ == TypDokumentu.SprzedażEwidencja ? TypEwidencjiVAT.Sprzedaz
            : typ == TypDokumentu.ZakupEwidencja ? TypEwidencjiVAT.Zakup : TypEwidencjiVAT.Brak;
    }

    public partial class NagEwidencjiVAT : NagEwidencjiVATAkcyzy
    {
        private readonly VATEwidencja ewidencja;
        internal NagEwidencjiVAT(VATEwidencja ewidencja) { this.ewidencja = ewidencja; }

        public IEnumerable<ElemEwidencjiVAT> Elementy =>
            ewidencja.Session.Tables["ElemEwidencjiVAT"].OfType<ElemEwidencjiVAT>().Where(e => e.Ewidencja == ewidencja).ToList();
    }

    public abstract partial class ElemEwidencjiVATAkcyzy : GuidedRow
    {
        public GrupaElementuVAT Grupa { get => Get<GrupaElementuVAT>(); set => Set(value); }
    }

    /// <summary>A VAT line: net amount, VAT and gross at a rate.</summary>
    public abstract partial class ElemEwidencjiVAT : ElemEwidencjiVATAkcyzy
    {
        protected ElemEwidencjiVAT(VATEwidencja ewidencja) { Ewidencja = ewidencja; }

        public VATEwidencja Ewidencja { get => Get<VATEwidencja>(); set => Set(value); }
        public abstract TypEwidencjiVAT Typ { get; }
        public DefStawkiVat DefinicjaStawki { get => Get<DefStawkiVat>(); set => Set(value); }
        public Currency VAT { get => Get<Currency>(); set => Set(value); }
        public Currency Brutto { get => Get<Currency>(); set => Set(value); }
        public RodzajZakupuVAT Rodzaj { get => Get<RodzajZakupuVAT>(); set => Set(value); }
        public DzialalnoscGospodarcza DzialalnoscGosp { get => Get<DzialalnoscGospodarcza>(); set => Set(value); }
        public OdliczeniaVAT Odliczenia { get => Get<OdliczeniaVAT>(); set => Set(value); }
        public DefinicjaPowstaniaObowiazkuVAT DefinicjaPowstaniaObowiazku { get => Get<DefinicjaPowstaniaObowiazkuVAT>(); set => Set(value); }
        public Date DataPowstania { get => Get<Date>(); set => Set(value); }

        /// <summary>Setting the net amount computes VAT at the line's rate and the gross amount.</summary>
        public Currency Netto
        {
            get => Get<Currency>();
            set
            {
                Set(value);
                var vat = Math.Round(value.Value * (DefinicjaStawki?.Stawka ?? 0) / 100, 2);
                UstawWartosci(value, new Currency(vat, value.Symbol));
            }
        }

        public void UstawWartosci(Currency netto, Currency vat) =>
            UstawWartosci(netto, vat, new Currency(netto.Value + vat.Value, netto.Symbol));

        public void UstawWartosci(Currency netto, Currency vat, Currency brutto)
        {
            Set(netto, nameof(Netto));
            VAT = vat;
            Brutto = brutto;
        }

        public bool IsVisibleDataPowstania() => DefinicjaPowstaniaObowiazku != null;
        public override string ToString() => $"{DefinicjaStawki} {Netto} {VAT} {Brutto}";
    }

    public partial class ElemEwidencjiVATSprzedaz : ElemEwidencjiVAT
    {
        public ElemEwidencjiVATSprzedaz(VATEwidencja ewidencja) : base(ewidencja) { }
        public override TypEwidencjiVAT Typ => TypEwidencjiVAT.Sprzedaz;
    }

    public partial class ElemEwidencjiVATZakup : ElemEwidencjiVAT
    {
        public ElemEwidencjiVATZakup(VATEwidencja ewidencja) : base(ewidencja) { }
        public override TypEwidencjiVAT Typ => TypEwidencjiVAT.Zakup;
    }

    /// <summary>A rule for the date the VAT obligation arises, for sales or purchases.</summary>
    public partial class DefinicjaPowstaniaObowiazkuVAT : GuidedRow
    {
        public TypEwidencjiVAT Typ { get => Get<TypEwidencjiVAT>(); set => Set(value); }
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public static TypEwidencjiVAT Convert(TypEwidencjiVAT typ) => typ;
        public override string ToString() => Nazwa;
    }

    public partial class StaticsEwidencjaVatModule
    {
        private readonly Session session;
        private StaticsEwidencjaVatModule(Session session) { this.session = session; }
        public static StaticsEwidencjaVatModule GetEwidencjaVat(Session session) => new StaticsEwidencjaVatModule(session);

        public DefinicjaPOVATTable DefinicjePOVAT => (DefinicjaPOVATTable)session.Tables["DefinicjePOVAT"];

        public partial class DefinicjaPOVATTable : Table
        {
            public Lookup<TypEwidencjiVAT, string, DefinicjaPowstaniaObowiazkuVAT> WgKodu =>
                new Lookup<TypEwidencjiVAT, string, DefinicjaPowstaniaObowiazkuVAT>((t, n) => Find<DefinicjaPowstaniaObowiazkuVAT>(d => d.Typ == t && d.Nazwa == n));
        }
    }
}

namespace Soneta.Kasa
{
    using Soneta.Core;

    public enum TypDanychESP { Dokumentów, Zapisów }

    public enum TypEwidencjiSP { Kasowa, BankowaWyciag, Inna }

    public interface IPodmiotKasowy : IPodmiot { }

    public interface IDokumentPlatny : ISessionable { }

    public interface IDokumentPlatny2 : IDokumentPlatny
    {
        KierunekPlatnosci Kierunek { get; }
    }

    /// <summary>A cash or bank register.</summary>
    public partial class EwidencjaSP : GuidedRow
    {
        public string Symbol { get => Get<string>(); set => Set(value); }
        public TypEwidencjiSP Typ { get => Get<TypEwidencjiSP>(); set => Set(value); }
        public TypDanychESP TypDanych { get => Get<TypDanychESP>(); set => Set(value); }
        public override string ToString() => Symbol;
    }

    public partial class SposobZaplaty : GuidedRow
    {
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public override string ToString() => Nazwa;
    }

    /// <summary>A cash report or bank statement of a register.</summary>
    public abstract partial class RaportESPEwidencja : DokEwidencji
    {
        protected RaportESPEwidencja(EwidencjaSP ewidencjaSP) { EwidencjaSP = ewidencjaSP; }
        public EwidencjaSP EwidencjaSP { get => Get<EwidencjaSP>(); set => Set(value); }
    }

    public partial class RaportKasowyEwidencja : RaportESPEwidencja
    {
        public RaportKasowyEwidencja(EwidencjaSP ewidencjaSP) : base(ewidencjaSP) { }
        public override TypDokumentu Typ => TypDokumentu.RaportESPKasowy;
    }

    public partial class WyciagBankowyEwidencja : RaportESPEwidencja
    {
        public WyciagBankowyEwidencja(EwidencjaSP ewidencjaSP) : base(ewidencjaSP) { }
        public override TypDokumentu Typ => TypDokumentu.RaportESPBankowy;
    }

    /// <summary>A payment in or out on a report.</summary>
    public abstract partial class Zaplata : GuidedRow
    {
        protected Zaplata(RaportESPEwidencja raport)
        {
            Raport = raport;
            EwidencjaSP = raport.EwidencjaSP;
        }

        public RaportESPEwidencja Raport { get => Get<RaportESPEwidencja>(); set => Set(value); }
        public EwidencjaSP EwidencjaSP { get => Get<EwidencjaSP>(); set => Set(value); }
        public string NumerDokumentu { get => Get<string>(); set => Set(value); }
        public Date DataDokumentu { get => Get<Date>(); set => Set(value); }
        public bool Zwrot { get => Get<bool>(); set => Set(value); }
        public bool Rozliczana { get => Get<bool>(); set => Set(value); }
        public IPodmiotKasowy Podmiot { get => Get<IPodmiotKasowy>(); set => Set(value); }
        public SposobZaplaty SposobZaplaty { get => Get<SposobZaplaty>(); set => Set(value); }
        public Currency Kwota { get => Get<Currency>(); set => Set(value); }
        public Currency KwotaRaportu { get => Get<Currency>(); set => Set(value); }
        public Currency WartoscWgKursu { get => Get<Currency>(); set => Set(value); }
        public string NumeryDokumentow { get => Get<string>(); set => Set(value); }
        public string Opis { get => Get<string>(); set => Set(value); }
        public override string ToString() => $"{GetType().Name} {Podmiot?.Kod} {Kwota}";
    }

    public partial class WplataEwidencja : Zaplata
    {
        public WplataEwidencja(RaportESPEwidencja raport) : base(raport) { }
    }

    public partial class WyplataEwidencja : Zaplata
    {
        public WyplataEwidencja(RaportESPEwidencja raport) : base(raport) { }
    }

    /// <summary>A receivable or liability of a document.</summary>
    public abstract partial class Platnosc : GuidedRow
    {
        protected Platnosc(IDokumentPlatny dokument) { Dokument = (Row)dokument; }

        public Row Dokument { get => Get<Row>(); set => Set(value); }
        public IPodmiotKasowy Podmiot { get => Get<IPodmiotKasowy>(); set => Set(value); }
        public SposobZaplaty SposobZaplaty { get => Get<SposobZaplaty>(); set => Set(value); }
        public Date Termin { get => Get<Date>(); set => Set(value); }
        public EwidencjaSP EwidencjaSP { get => Get<EwidencjaSP>(); set => Set(value); }
        public Currency Kwota { get => Get<Currency>(); set => Set(value); }
        public Currency KwotaKsiegi { get => Get<Currency>(); set => Set(value); }
        public override string ToString() => $"{GetType().Name} {Podmiot?.Kod} {Kwota} {Termin}";
    }

    public partial class Naleznosc : Platnosc
    {
        public Naleznosc(IDokumentPlatny dokument) : base(dokument) { }
    }

    public partial class Zobowiazanie : Platnosc
    {
        public Zobowiazanie(IDokumentPlatny dokument) : base(dokument) { }
    }

    public partial class KasaModule
    {
        private readonly Session session;
        private KasaModule(Session session) { this.session = session; }
        public static KasaModule GetInstance(ISessionable sessionable) => new KasaModule(sessionable.Session);

        public Table Zaplaty => session.Tables["Zaplaty"];
        public Table Platnosci => session.Tables["Platnosci"];
        public SposobZaplatyTable SposobyZaplaty => (SposobZaplatyTable)session.Tables["SposobyZaplaty"];
        public EwidencjaSPTable EwidencjeSP => (EwidencjaSPTable)session.Tables["EwidencjeSP"];

        public partial class SposobZaplatyTable : Table
        {
            public Lookup<string, SposobZaplaty> WgNazwy => new Lookup<string, SposobZaplaty>(k => Find<SposobZaplaty>(r => r.Nazwa == k));
        }

        public partial class EwidencjaSPTable : Table
        {
            public Lookup<string, EwidencjaSP> WgSymbolu => new Lookup<string, EwidencjaSP>(k => Find<EwidencjaSP>(r => r.Symbol == k));
        }
    }
}

namespace Soneta.Ksiega
{
    using Soneta.Kasa;

    public partial class OkresObrachunkowy : GuidedRow
    {
        public string Symbol { get => Get<string>(); set => Set(value); }
        public Date Od { get => Get<Date>(); set => Set(value); }
        public Date Do { get => Get<Date>(); set => Set(value); }
        public override string ToString() => Symbol;
    }

    /// <summary>A PK accounting document.</summary>
    public partial class PKEwidencja : DokEwidencji, IDokumentPlatny
    {
        public override TypDokumentu Typ => TypDokumentu.PK;
        public void SetPodmiot(IPodmiot podmiot) => Podmiot = podmiot;
    }

    /// <summary>A pre-posted entry of a document in a period.</summary>
    public partial class DekretBase : GuidedRow
    {
        public DokEwidencji Ewidencja { get => Get<DokEwidencji>(); set => Set(value); }
        public OkresObrachunkowy Okres { get => Get<OkresObrachunkowy>(); set => Set(value); }
        public Currency Kwota { get => Get<Currency>(); set => Set(value); }
        public bool OK { get => Get<bool>(); set => Set(value); }
        public string OpisBledu { get => Get<string>(); set => Set(value); }
        public Numeracja Numer => new Numeracja($"{Okres?.Symbol}/{ID:000000}");
        public override string ToString() => $"{Numer} {Ewidencja?.NumerDokumentu} {Kwota}";
    }

    public partial class WynikPredekretacji
    {
        public List<Exception> Errors { get; } = new List<Exception>();
        public List<DekretBase> Dekrety { get; } = new List<DekretBase>();
    }

    /// <summary>Pre-posts a document: one entry of its value in the context's accounting period,
    /// marked wrong when the document's date falls outside the period.</summary>
    public partial class ManagerKsiegowan
    {
        private readonly Context context;

        public ManagerKsiegowan(Context context) { this.context = context; }

        public DokEwidencji Ewidencja { get; set; }

        public WynikPredekretacji Predekretuj()
        {
            var wynik = new WynikPredekretacji();
            var okres = context[typeof(OkresObrachunkowy)] as OkresObrachunkowy;
            if (okres == null)
            {
                wynik.Errors.Add(new Exception("Brak okresu obrachunkowego"));
                return wynik;
            }
            var dekret = context.Session.AddRow(new DekretBase { Ewidencja = Ewidencja, Okres = okres, Kwota = Ewidencja.Wartosc });
            dekret.OK = Ewidencja.DataDokumentu.CompareTo(okres.Od) >= 0 && Ewidencja.DataDokumentu.CompareTo(okres.Do) <= 0;
            if (!dekret.OK) dekret.OpisBledu = $"Data dokumentu {Ewidencja.DataDokumentu} poza okresem {okres}";
            wynik.Dekrety.Add(dekret);
            return wynik;
        }
    }

    public partial class KsiegaModule
    {
        private readonly Session session;
        private KsiegaModule(Session session) { this.session = session; }
        public static KsiegaModule GetInstance(ISessionable sessionable) => new KsiegaModule(sessionable.Session);

        public OkresObrachTable OkresyObrach => (OkresObrachTable)session.Tables["OkresyObrach"];
        public Table OpisAnalityczny => session.Tables["OpisAnalityczny"];
        public Table Dekrety => session.Tables["Dekrety"];

        public partial class OkresObrachTable : Table
        {
            public Key WgOkresu => new Key(() => AllRows, (a, b) => ((OkresObrachunkowy)a).Od.CompareTo(((OkresObrachunkowy)b).Od));
        }
    }
}

namespace Soneta.CRM
{
    using Soneta.Core;

    public partial class Kontrahent : GuidedRow, IPodmiotKasowy
    {
        public string Kod { get => Get<string>(); set => Set(value); }
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public string EuVAT { get => Get<string>(); set => Set(value); }
        public bool Blokada { get => Get<bool>(); set => Set(value); }
        public bool JestIncydentalny { get => Get<bool>(); set => Set(value); }
        public bool AktualizacjaPrzyImporcie { get => Get<bool>(); set => Set(value); }
        public bool PodatnikVAT { get => Get<bool>(); set => Set(value); }
        public StatusPodmiotu StatusPodmiotu { get => Get<StatusPodmiotu>(); set => Set(value); }
        public RodzajPodmiotu RodzajPodmiotu { get => Get<RodzajPodmiotu>(); set => Set(value); }
        public string KorespondencjaNazwaFirmy { get => Get<string>(); set => Set(value); }
        public Adres Adres { get; } = new Adres();
        public Adres AdresDoKorespondencji { get; } = new Adres();
        public override string ToString() => $"{Kod} {Nazwa} {EuVAT}";
    }

    public partial class CRMModule
    {
        private readonly Session session;
        private CRMModule(Session session) { this.session = session; }
        public static CRMModule GetInstance(ISessionable sessionable) => new CRMModule(sessionable.Session);

        public KontrahentTable Kontrahenci => (KontrahentTable)session.Tables["Kontrahenci"];

        public partial class KontrahentTable : Table
        {
            public Kontrahent Incydentalny => Find<Kontrahent>(k => k.JestIncydentalny);
            public Lookup<string, Kontrahent> WgKodu => new Lookup<string, Kontrahent>(k => Find<Kontrahent>(r => r.Kod == k));
            public Lookup<string, SubTable> WgEuVAT => new Lookup<string, SubTable>(k => Filter<Kontrahent>(r => r.EuVAT == k));
        }
    }
}

namespace Soneta.Kadry
{
    using Soneta.Core;

    public enum TypyWieloetatowosci { Brak, Glówny, Dodatkowy }

    public partial class Pracownik : GuidedRow, IPodmiotKasowy
    {
        public string Kod { get => Get<string>(); set => Set(value); }
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public TypyWieloetatowosci Wieloetatowosc { get => Get<TypyWieloetatowosci>(); set => Set(value); }
        public override string ToString() => Kod;
    }

    /// <summary>An employee's data valid from a date.</summary>
    public partial class PracHistoria : GuidedRow
    {
        public Pracownik Pracownik { get => Get<Pracownik>(); set => Set(value); }
        public string PESEL { get => Get<string>(); set => Set(value); }
    }

    public partial class KadryModule
    {
        private readonly Session session;
        private KadryModule(Session session) { this.session = session; }
        public static KadryModule GetInstance(ISessionable sessionable) => new KadryModule(sessionable.Session);

        public Table PracHistorie => session.Tables["PracHistorie"];
        public PracownikTable Pracownicy => (PracownikTable)session.Tables["Pracownicy"];

        public partial class PracownikTable : Table
        {
            public Lookup<string, Pracownik> WgKodu => new Lookup<string, Pracownik>(k => Find<Pracownik>(r => r.Kod == k));
        }
    }
}

namespace Soneta.Zadania.Budzetowanie
{
    public interface IPozycjaBudzProjRow : IRow { }
}

namespace Soneta.Zadania
{
    using Soneta.Core;

    public partial class BudzetProjektu : GuidedRow
    {
        public string Symbol { get => Get<string>(); set => Set(value); }
    }

    public partial class PozycjaBudzProj : GuidedRow, IPozycjaBudzProjRow
    {
        public BudzetProjektu Budzet { get => Get<BudzetProjektu>(); set => Set(value); }
        public string Symbol { get => Get<string>(); set => Set(value); }
    }

    public partial class ZadaniaModule
    {
        private readonly Session session;
        private ZadaniaModule(Session session) { this.session = session; }
        public static ZadaniaModule GetInstance(ISessionable sessionable) => new ZadaniaModule(sessionable.Session);

        public BudzetTable BudzetyProjektu => (BudzetTable)session.Tables["BudzetyProjektu"];
        public PozycjaTable PozycjeBudzProj => (PozycjaTable)session.Tables["PozycjeBudzProj"];

        public partial class BudzetTable : Table
        {
            public Lookup<string, BudzetProjektu> wgSymbol => new Lookup<string, BudzetProjektu>(k => Find<BudzetProjektu>(r => r.Symbol == k));
        }

        public partial class PozycjaTable : Table
        {
            public Lookup<string, BudzetProjektu, Key> wgSymbol =>
                new Lookup<string, BudzetProjektu, Key>((s, b) => new Key(() => AllRows.OfType<PozycjaBudzProj>().Where(p => p.Symbol == s && p.Budzet == b), (x, y) => x.ID.CompareTo(y.ID)));
        }
    }
}
