/*
 * Turns semicolon-separated text into import items, one item per non-empty line. Read takes the
 * next line and wraps its number and text in a TellatroTxtReaderInfo. It then gives the line to
 * CommaReaderPlus and uses the first field as a record tag to pick a ReadX method. That method
 * reads the remaining fields, in a fixed positional order, into a new item. Mandatory fields come
 * first. Trailing optional fields are read only while CommaReaderPlus reports no EOL, so a shorter
 * line leaves them unassigned. The reader keeps its position between calls, and any failure while
 * parsing a line is rethrown with that line's number and text.
 */
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.Interfaces;
using System;
using System.IO;
using System.Text;

namespace Tellatro.ImportyKsiegowe.TellatroTxt
{
    public sealed class TellatroTxtReader : ImportReader
    {
        /// <summary>
        /// Used only by the Stream constructor. The string constructor takes text that is already
        /// decoded.
        /// </summary>
        private const string ENCODING = "windows-1250";

        /// <summary>
        /// Either a StreamReader over the caller's stream or a StringReader. It is disposed in
        /// Dispose.
        /// </summary>
        private readonly TextReader _reader;
        /// <summary>
        /// Counts every physical line consumed, blank ones included, so it equals the 1-based
        /// number of the line just read.
        /// </summary>
        private int _lineNumber;

        /// <summary>
        /// Wraps the stream in a StreamReader with the fixed code page. Disposing this reader
        /// disposes that StreamReader, which by default also closes the caller's stream.
        /// </summary>
        public TellatroTxtReader(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            _reader = new StreamReader(stream, Encoding.GetEncoding(ENCODING));
        }

        /// <summary>
        /// Reads from in-memory text. An empty string yields no items, because the first ReadLine
        /// already returns null.
        /// </summary>
        public TellatroTxtReader(string text)
        {
            if (text == null)
                throw new ArgumentNullException(nameof(text));

            _reader = new StringReader(text);
        }

        /// <summary>
        /// Returns the next item, or null once the input is exhausted.
        /// </summary>
        public override ImportItem Read()
        {
            string line;
            while ((line = _reader.ReadLine()) == string.Empty)
                _lineNumber++;

            // Null means end of input. Later calls also reach this point and return null.
            if (line == null)
                return null;

            // The info is built before parsing so the catch below can quote it. The reader's
            // SourceInfo is attached so each item can be traced back to its source.
            var info = new TellatroTxtReaderInfo(++_lineNumber, line) { SourceInfo = SourceInfo };

            try
            {
                // Fields are separated by ';', and the first field is the record tag.
                var commaReader = new CommaReaderPlus(line, ';');
                var lineType = commaReader.ReadString();

                // Tags are matched exactly and case-sensitively. FS, PS and FZ share one field
                // layout, as do WPL and WYP, and FWNZ and FWNC. Within each pair or group only the
                // item type that is created differs.
                switch (lineType)
                {
                    case "ODD":
                        return ReadOddzial(commaReader, info);

                    case "ESP":
                        return ReadEwidencjaSrodkowPienieznych(commaReader, info);

                    case "KON":
                        return ReadKontrahent(commaReader, info);

                    case "DKON":
                        return ReadDaneKontrahenta(commaReader, info);

                    case "FS":
                        return ReadDokumentHandlowy(commaReader, new FakturaSprzedazy { ReaderInfo = info });

                    case "PS":
                        return ReadDokumentHandlowy(commaReader, new ParagonSprzedazy { ReaderInfo = info });

                    case "FZ":
                        return ReadDokumentHandlowy(commaReader, new FakturaZakupu { ReaderInfo = info });

                    case "DM":
                        return ReadDokumentMagazynowy(commaReader, info);

                    case "VAT":
                        return ReadPozycjaVat(commaReader, info);

                    case "PLA":
                        return ReadPlatnosc(commaReader, info);

                    case "OSS":
                        return ReadOSS(commaReader, info);

                    case "POZ":
                        return ReadAnalityka(commaReader, info);

                    case "RKB":
                        return ReadRaportEsp(commaReader, info);

                    case "WPL":
                        return ReadZaplata(commaReader, new Wplata { ReaderInfo = info });

                    case "WYP":
                        return ReadZaplata(commaReader, new Wyplata { ReaderInfo = info });

                    case "CCH":
                        return ReadCecha(commaReader, info);

                    case "PK":
                        return ReadPolecenieKsiegowania(commaReader, info);

                    case "LPE":
                        return ReadListaPlac(commaReader, info);

                    case "FWNZ":
                        return ReadDokumentWewnetrzny(commaReader, new DokumentWewnetrznyVatNalezny { ReaderInfo = info });

                    case "FWNC":
                        return ReadDokumentWewnetrzny(commaReader, new DokumentWewnetrznyVatNaliczony { ReaderInfo = info });

                    case "PRAC":
                        return ReadPracownik(commaReader, info);

                    case "PRV":
                        return ReadProceduraVat(commaReader, info);

                    // An unknown tag is thrown here and then wrapped by the catch below like any
                    // other parse error.
                    default:
                        throw new Exception("Nieznany typ wiersza " + lineType);
                }
            }
            catch (Exception ex)
            {
                // Every failure, an unknown tag included, is rethrown with the line's Info,
                // "Wiersz N --> " followed by the raw text. The original exception becomes the
                // inner exception, so the caller can see which line broke and why.
                throw new Exception("TellatroTxtReader - błąd wczytywania: " + info.Info, ex);
            }
        }

        /// <summary>
        /// PRV record with two mandatory fields, Typ then Symbol. Object initializer assignments
        /// run top to bottom, so the order of assignments here and in the other readers is the
        /// order of fields in the line.
        /// </summary>
        private ImportItem ReadProceduraVat(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            return new ProceduraVat
            {
                ReaderInfo = info,
                Typ = commaReader.ReadString(),
                Symbol = commaReader.ReadString(),
            };
        }

        /// <summary>
        /// Shared by FWNZ and FWNC; it fills the instance it is given and returns it. Five
        /// mandatory fields, Definicja, Data, Numer, PodmiotKod and Wartosc, are followed by up to
        /// seven optional ones.
        /// </summary>
        private static DokumentWewnetrzny ReadDokumentWewnetrzny(CommaReaderPlus commaReader, DokumentWewnetrzny dokumentWewnetrzny)
        {
            dokumentWewnetrzny.Definicja = commaReader.ReadString();
            dokumentWewnetrzny.Data = commaReader.ReadDate();
            dokumentWewnetrzny.Numer = commaReader.ReadString();
            dokumentWewnetrzny.PodmiotKod = commaReader.ReadString();
            dokumentWewnetrzny.Wartosc = commaReader.ReadDecimal();

            // Optional fields are positional. To supply DataPov, a line must also carry
            // DataWplywu, DataOperacji, Opis and DefinicjaPov before it.
            if (!commaReader.EOL)
                dokumentWewnetrzny.DataWplywu = commaReader.ReadDate();

            if (!commaReader.EOL)
                dokumentWewnetrzny.DataOperacji = commaReader.ReadDate();

            if (!commaReader.EOL)
                dokumentWewnetrzny.Opis = commaReader.ReadString();

            if (!commaReader.EOL)
                dokumentWewnetrzny.DefinicjaPov = commaReader.ReadString();

            if (!commaReader.EOL)
                dokumentWewnetrzny.DataPov = commaReader.ReadDate();

            // The int field is cast directly to Soneta.Core.TypPodmiotu, and a C# enum cast
            // accepts any integer value.
            if (!commaReader.EOL)
                dokumentWewnetrzny.TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt();

            if (!commaReader.EOL)
                dokumentWewnetrzny.NumerDodatkowy = commaReader.ReadString();

            return dokumentWewnetrzny;
        }

        /// <summary>
        /// PRAC record with four mandatory fields in the order Kod, Nip, Pesel, Nazwa. Anything
        /// after them on the line is not read.
        /// </summary>
        private static Pracownik ReadPracownik(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            return new Pracownik
            {
                ReaderInfo = info,
                Kod = commaReader.ReadString(),
                Nip = commaReader.ReadString(),
                Pesel = commaReader.ReadString(),
                Nazwa = commaReader.ReadString(),
            };
        }

        /// <summary>
        /// LPE record in which all eight fields are read unconditionally: Definicja, Data, Numer,
        /// Wartosc, DataWplywu, PodmiotKod, TypPodmiotu, Opis. Unlike the document readers here,
        /// DataWplywu is mandatory and there are no EOL checks.
        /// </summary>
        private static ListaPlac ReadListaPlac(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            return new ListaPlac
            {
                ReaderInfo = info,
                Definicja = commaReader.ReadString(),
                Data = commaReader.ReadDate(),
                Numer = commaReader.ReadString(),
                Wartosc = commaReader.ReadDecimal(),
                DataWplywu = commaReader.ReadDate(),
                PodmiotKod = commaReader.ReadString(),
                TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt(),
                Opis = commaReader.ReadString()
            };
        }

        /// <summary>
        /// Shared by WPL and WYP; it fills and returns the given instance. Thirteen fields are read
        /// unconditionally, and only the trailing TypPodmiotu is optional. Zwrot and
        /// PodlegaRozliczeniu are ints. Kwota and KwotaRaportu are each followed by a string field,
        /// while KwotaKsiegi stands alone.
        /// </summary>
        private static Zaplata ReadZaplata(CommaReaderPlus commaReader, Zaplata zaplata)
        {
            zaplata.Numer = commaReader.ReadString();
            zaplata.Data = commaReader.ReadDate();
            zaplata.Zwrot = commaReader.ReadInt();
            zaplata.PodlegaRozliczeniu = commaReader.ReadInt();
            zaplata.PodmiotKod = commaReader.ReadString();
            zaplata.SposobPlatnosci = commaReader.ReadString();
            zaplata.Kwota = commaReader.ReadDecimal();
            zaplata.KwotaWaluta = commaReader.ReadString();
            zaplata.KwotaRaportu = commaReader.ReadDecimal();
            zaplata.KwotaRaportuWaluta = commaReader.ReadString();
            zaplata.KwotaKsiegi = commaReader.ReadDecimal();
            zaplata.ZaplataZa = commaReader.ReadString();
            zaplata.Opis = commaReader.ReadString();
            if (!commaReader.EOL)
                zaplata.TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt();

            return zaplata;
        }

        /// <summary>
        /// RKB record with three mandatory fields, Definicja, Data and Numer. Opis and
        /// NumerDodatkowy are optional, and NumerDodatkowy can only be given after Opis.
        /// </summary>
        private static RaportEsp ReadRaportEsp(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            var raportEsp = new RaportEsp
            {
                ReaderInfo = info,
                Definicja = commaReader.ReadString(),
                Data = commaReader.ReadDate(),
                Numer = commaReader.ReadString()
            };

            if (!commaReader.EOL)
                raportEsp.Opis = commaReader.ReadString();

            if (!commaReader.EOL)
                raportEsp.NumerDodatkowy = commaReader.ReadString();

            return raportEsp;
        }

        /// <summary>
        /// POZ record. Symbol, Kwota, Nazwa and Kod are mandatory. Seven optional fields follow in
        /// fixed order, among them OpisZrodla as an int and KwotaDodatkowa as a decimal, each
        /// followed by its own symbol field where one exists.
        /// </summary>
        private static Analityka ReadAnalityka(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            var analityka = new Analityka
            {
                ReaderInfo = info,
                Symbol = commaReader.ReadString(),
                Kwota = commaReader.ReadDecimal(),
                Nazwa = commaReader.ReadString(),
                Kod = commaReader.ReadString()
            };

            if (!commaReader.EOL)
                analityka.Wymiar = commaReader.ReadString();

            if (!commaReader.EOL)
                analityka.Budzet = commaReader.ReadString();

            if (!commaReader.EOL)
                analityka.PozycjaBudzetu = commaReader.ReadString();

            if (!commaReader.EOL)
                analityka.OpisZrodla = commaReader.ReadInt();

            if (!commaReader.EOL)
                analityka.KwotaSymbol = commaReader.ReadString();

            if (!commaReader.EOL)
                analityka.KwotaDodatkowa = commaReader.ReadDecimal();

            if (!commaReader.EOL)
                analityka.KwotaDodatkowaSymbol = commaReader.ReadString();

            return analityka;
        }

        /// <summary>
        /// DM record with four mandatory fields. Here PodmiotKod is optional, unlike in the
        /// FS/PS/FZ layout, and it is followed by optional Opis, TypPodmiotu and NumerDodatkowy.
        /// </summary>
        private static DokumentMagazynowy ReadDokumentMagazynowy(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            var dokumentMagazynowy = new DokumentMagazynowy
            {
                ReaderInfo = info,
                Definicja = commaReader.ReadString(),
                Data = commaReader.ReadDate(),
                Numer = commaReader.ReadString(),
                Wartosc = commaReader.ReadDecimal()
            };

            if (!commaReader.EOL)
                dokumentMagazynowy.PodmiotKod = commaReader.ReadString();

            if (!commaReader.EOL)
                dokumentMagazynowy.Opis = commaReader.ReadString();

            if (!commaReader.EOL)
                dokumentMagazynowy.TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt();

            if (!commaReader.EOL)
                dokumentMagazynowy.NumerDodatkowy = commaReader.ReadString();

            return dokumentMagazynowy;
        }

        /// <summary>
        /// ESP record. Only Symbol is read; any further fields on the line are ignored.
        /// </summary>
        private static EwidencjaSrodkowPienieznych ReadEwidencjaSrodkowPienieznych(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            return new EwidencjaSrodkowPienieznych { ReaderInfo = info, Symbol = commaReader.ReadString() };
        }

        /// <summary>
        /// ODD record. Only Symbol is read; any further fields on the line are ignored.
        /// </summary>
        private static Oddzial ReadOddzial(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            return new Oddzial { ReaderInfo = info, Symbol = commaReader.ReadString() };
        }

        /// <summary>
        /// CCH record. Definicja is mandatory. When the line ends after it, Wartosc is simply not
        /// assigned.
        /// </summary>
        private static Cecha ReadCecha(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            var cecha = new Cecha
            {
                ReaderInfo = info,
                Definicja = commaReader.ReadString()
            };

            if (!commaReader.EOL)
                cecha.Wartosc = commaReader.ReadString();

            return cecha;
        }

        /// <summary>
        /// PLA record with six mandatory fields, including the decimals Kwota and KwotaWaluta. Then
        /// come optional Kierunek and TypPodmiotu, both ints cast to Soneta.Core enums, and finally
        /// optional EwidencjaESP.
        /// </summary>
        private static Platnosc ReadPlatnosc(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            var platnosc = new Platnosc
            {
                ReaderInfo = info,
                PodmiotKod = commaReader.ReadString(),
                SposobPlatnosci = commaReader.ReadString(),
                Termin = commaReader.ReadDate(),
                Kwota = commaReader.ReadDecimal(),
                KwotaWaluta = commaReader.ReadDecimal(),
                KwotaWalutaSymbol = commaReader.ReadString()
            };

            if (!commaReader.EOL)
                platnosc.Kierunek = (Soneta.Core.KierunekPlatnosci)commaReader.ReadInt();

            if (!commaReader.EOL)
                platnosc.TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt();

            if (!commaReader.EOL)
                platnosc.EwidencjaESP = commaReader.ReadString();

            return platnosc;
        }

        /// <summary>
        /// VAT record. Stawka, Status, Netto, Vat and Brutto are mandatory, and the three amounts
        /// are stored as read without being recomputed. Seven optional fields follow, ending with
        /// WalutaPozycji.
        /// </summary>
        private static PozycjaVat ReadPozycjaVat(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            var vat = new PozycjaVat
            {
                ReaderInfo = info,
                Stawka = commaReader.ReadDecimal(),
                Status = commaReader.ReadInt(),
                Netto = commaReader.ReadDecimal(),
                Vat = commaReader.ReadDecimal(),
                Brutto = commaReader.ReadDecimal()
            };

            if (!commaReader.EOL)
                vat.Rodzaj = commaReader.ReadInt();

            if (!commaReader.EOL)
                vat.Odliczenia = commaReader.ReadInt();

            if (!commaReader.EOL)
                vat.DefinicjaPov = commaReader.ReadString();

            if (!commaReader.EOL)
                vat.DataPov = commaReader.ReadDate();

            if (!commaReader.EOL)
                vat.DzialalnoscGospodarcza = commaReader.ReadInt();

            if (!commaReader.EOL)
                vat.KodKrajuVAT = commaReader.ReadString();

            if (!commaReader.EOL)
                vat.WalutaPozycji = commaReader.ReadString();

            return vat;
        }

        /// <summary>
        /// OSS record with two mandatory fields, KodKrajuWydania then DataRozliczeniaOSS.
        /// </summary>
        private static InfoOSS ReadOSS(CommaReaderPlus commaReader, TellatroTxtReaderInfo info)
        {
            return new InfoOSS()
            {
                KodKrajuWydania = commaReader.ReadString(),
                DataRozliczeniaOSS = commaReader.ReadDate(),
            };
        }

        /// <summary>
        /// Shared by FS, PS and FZ; it fills and returns the given instance. Six mandatory fields
        /// come first, with NrKorygowanego between PodmiotKod and Wartosc. If EOL is already set
        /// after Wartosc, all eight optional fields, up to WartoscSymbol, stay unassigned.
        /// </summary>
        private static DokumentHandlowy ReadDokumentHandlowy(CommaReaderPlus commaReader, DokumentHandlowy dokument)
        {
            dokument.Definicja = commaReader.ReadString();
            dokument.Data = commaReader.ReadDate();
            dokument.Numer = commaReader.ReadString();
            dokument.PodmiotKod = commaReader.ReadString();
            dokument.NrKorygowanego = commaReader.ReadString();
            dokument.Wartosc = commaReader.ReadDecimal();

            if (!commaReader.EOL)
                dokument.DataWplywu = commaReader.ReadDate();

            if (!commaReader.EOL)
                dokument.DataOperacji = commaReader.ReadDate();

            if (!commaReader.EOL)
                dokument.Opis = commaReader.ReadString();

            if (!commaReader.EOL)
                dokument.DefinicjaPov = commaReader.ReadString();

            if (!commaReader.EOL)
                dokument.DataPov = commaReader.ReadDate();

            if (!commaReader.EOL)
                dokument.TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt();

            if (!commaReader.EOL)
                dokument.NumerDodatkowy = commaReader.ReadString();

            if (!commaReader.EOL)
                dokument.WartoscSymbol = commaReader.ReadString();

            return dokument;
        }

        /// <summary>
        /// PK record with Definicja, Data, Numer and Wartosc mandatory. The optional order differs
        /// from the FS/PS/FZ layout: DataWplywu comes first, then PodmiotKod, TypPodmiotu, Opis,
        /// NumerDodatkowy and WartoscSymbol.
        /// </summary>
        private static PolecenieKsiegowania ReadPolecenieKsiegowania(CommaReaderPlus commaReader, IReaderInfo info)
        {
            var polecenieKsiegowania = new PolecenieKsiegowania
            {
                ReaderInfo = info,
                Definicja = commaReader.ReadString(),
                Data = commaReader.ReadDate(),
                Numer = commaReader.ReadString(),
                Wartosc = commaReader.ReadDecimal()
            };

            if (!commaReader.EOL)
                polecenieKsiegowania.DataWplywu = commaReader.ReadDate();

            if (!commaReader.EOL)
                polecenieKsiegowania.PodmiotKod = commaReader.ReadString();

            if (!commaReader.EOL)
                polecenieKsiegowania.TypPodmiotu = (Soneta.Core.TypPodmiotu)commaReader.ReadInt();

            if (!commaReader.EOL)
                polecenieKsiegowania.Opis = commaReader.ReadString();

            if (!commaReader.EOL)
                polecenieKsiegowania.NumerDodatkowy = commaReader.ReadString();

            if (!commaReader.EOL)
                polecenieKsiegowania.WartoscSymbol = commaReader.ReadString();

            return polecenieKsiegowania;
        }

        /// <summary>
        /// KON record. Kod, Nip, Nazwa and the int fields Rodzaj and Status are mandatory. Address
        /// fields are read in groups, and any group that is absent is set to empty strings. Trim
        /// never returns null, so after a successful call every address property holds a non-null
        /// string.
        /// </summary>
        private static Kontrahent ReadKontrahent(CommaReaderPlus commaReader, IReaderInfo info)
        {
            var kontrahent = new Kontrahent
            {
                ReaderInfo = info,
                Kod = commaReader.ReadString(),
                Nip = commaReader.ReadString(),
                Nazwa = commaReader.ReadString(),
                Rodzaj = commaReader.ReadInt(),
                Status = commaReader.ReadInt(),
            };

            // EOL is tested once for the four-field main address. Once Ulica is present,
            // KodPocztowy, Miejscowosc and Kraj are read as well.
            if (commaReader.EOL)
            {
                kontrahent.Ulica = string.Empty;
                kontrahent.KodPocztowy = string.Empty;
                kontrahent.Miejscowosc = string.Empty;
                kontrahent.Kraj = string.Empty;
            }
            else
            {
                kontrahent.Ulica = commaReader.ReadString().Trim();
                kontrahent.KodPocztowy = commaReader.ReadString().Trim();
                kontrahent.Miejscowosc = commaReader.ReadString().Trim();
                kontrahent.Kraj = commaReader.ReadString().Trim();
            }

            // Poczta is a single optional field between the main address group and the
            // correspondence group.
            kontrahent.Poczta = commaReader.EOL ? string.Empty : commaReader.ReadString().Trim();

            // The six correspondence fields form one more all-or-nothing group.
            if (commaReader.EOL)
            {
                kontrahent.KorespondencjaNazwa = string.Empty;
                kontrahent.KorespondencjaUlica = string.Empty;
                kontrahent.KorespondencjaKodPocztowy = string.Empty;
                kontrahent.KorespondencjaMiejscowosc = string.Empty;
                kontrahent.KorespondencjaKraj = string.Empty;
                kontrahent.KorespondencjaPoczta = string.Empty;
            }
            else
            {
                kontrahent.KorespondencjaNazwa = commaReader.ReadString().Trim();
                kontrahent.KorespondencjaUlica = commaReader.ReadString().Trim();
                kontrahent.KorespondencjaKodPocztowy = commaReader.ReadString().Trim();
                kontrahent.KorespondencjaMiejscowosc = commaReader.ReadString().Trim();
                kontrahent.KorespondencjaKraj = commaReader.ReadString().Trim();
                kontrahent.KorespondencjaPoczta = commaReader.ReadString().Trim();
            }

            return kontrahent;
        }

        /// <summary>
        /// DKON record. Nip and Nazwa are mandatory. The five address fields, with Poczta inside
        /// the group here, are either all read and trimmed or all set to empty strings.
        /// </summary>
        private static DnKontrahenta ReadDaneKontrahenta(CommaReaderPlus commaReader, IReaderInfo info)
        {
            var dKontrahenta = new DnKontrahenta
            {
                ReaderInfo = info,
                Nip = commaReader.ReadString(),
                Nazwa = commaReader.ReadString(),
            };

            if (commaReader.EOL)
            {
                dKontrahenta.Ulica = string.Empty;
                dKontrahenta.KodPocztowy = string.Empty;
                dKontrahenta.Miejscowosc = string.Empty;
                dKontrahenta.Kraj = string.Empty;
                dKontrahenta.Poczta = string.Empty;
            }
            else
            {
                dKontrahenta.Ulica = commaReader.ReadString().Trim();
                dKontrahenta.KodPocztowy = commaReader.ReadString().Trim();
                dKontrahenta.Miejscowosc = commaReader.ReadString().Trim();
                dKontrahenta.Kraj = commaReader.ReadString().Trim();
                dKontrahenta.Poczta = commaReader.ReadString().Trim();
            }

            return dKontrahenta;
        }

        /// <summary>
        /// Disposes the underlying reader, so a later Read would fail on the disposed reader.
        /// </summary>
        public override void Dispose()
        {
            _reader.Dispose();
        }
    }

    internal sealed class TellatroTxtReaderInfo : IReaderInfo
    {
        public string LineText { get; private set; }
        public int LineNumber { get; private set; }

        public TellatroTxtReaderInfo(int lineNumber, string lineText)
        {
            LineNumber = lineNumber;
            LineText = lineText;
            Info = $"Wiersz {LineNumber} --> {LineText}";
        }

        public string Info { get; private set; }
        public ISourceInfo SourceInfo { get; set; }
    }
}
