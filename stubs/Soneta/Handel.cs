// Stand-in for the host ERP: warehouses (Soneta.Magazyny), trade documents with their items and
// the handlers of their changes (Soneta.Handel), small extensions. Only what the add-ons call.
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Magazyny;
using Soneta.Towary;

namespace Soneta.Magazyny
{
    public enum KierunekPartii { Brak, Przychód, Rozchód }

    public enum TypPartii { Brak, Zakupu, Produkcji }

    public partial class Magazyn : GuidedRow
    {
        public string Symbol { get => Get<string>(); set => Set(value); }
        public override string ToString() => Symbol;
    }
}

namespace Soneta.Handel
{
    public enum StanDokumentuHandlowego { Bufor, Zatwierdzony, Anulowany }

    public enum KategoriaHandlowa { Sprzedaz, Zakup, Monit, Przeniesienie, ZamowienieOdbiorcy }

    public partial class HandelModule
    {
        private readonly Session session;
        private HandelModule(Session session) { this.session = session; }
        /// <summary>
        /// Each call builds a new module object that holds only the session, unlike the host, where
        /// GetInstance returns the module the session already holds. The tables it hands out still
        /// come from that session.
        /// </summary>
        public static HandelModule GetInstance(ISessionable sessionable) => new HandelModule(sessionable.Session);

        public static readonly DokumentHandlowyEvents DokumentHandlowySchema = new DokumentHandlowyEvents();
        /// <summary>The registered handlers of changes of trade documents.</summary>
        public static readonly List<IZmianaDokumentuHandlowego> Zmiany = new List<IZmianaDokumentuHandlowego>();

        public Table DokHandlowe => session.Tables["DokHandlowe"];

        public partial class DokumentHandlowyEvents : RowSchema<DokumentHandlowyRow>
        {
            public void AddStatusZewnAfterEdit(Action<DokumentHandlowyRow> handler) => AddAfterEdit(nameof(DokumentHandlowyRow.StatusZewn), handler);
        }

        public abstract partial class DokumentHandlowyRow : GuidedRow
        {
            public string Numer { get => Get<string>(); set => Set(value); }
            public KategoriaHandlowa Kategoria { get => Get<KategoriaHandlowa>(); set => Set(value); }
            public Magazyn Magazyn { get => Get<Magazyn>(); set => Set(value); }
            public KierunekPartii KierunekMagazynu { get => Get<KierunekPartii>(); set => Set(value); }
            public TypPartii TypPartii { get => Get<TypPartii>(); set => Set(value); }
            /// <summary>The document's status in the external system it came from.</summary>
            public string StatusZewn { get => Get<string>(); set => Set(value); }
        }
    }

    public partial class DokumentHandlowy : HandelModule.DokumentHandlowyRow
    {
        public DokumentHandlowy Nadrzedny { get => Get<DokumentHandlowy>(); set => Set(value); }
        public IEnumerable<DokumentHandlowy> Nadrzędne => Nadrzedny == null ? new DokumentHandlowy[0] : new[] { Nadrzedny };
        public RowSet<PozycjaDokHandlowego> Pozycje =>
            new RowSet<PozycjaDokHandlowego>(() => Session.Tables["PozycjeDokHan"].OfType<PozycjaDokHandlowego>().Where(p => p.Dokument == this));

        /// <summary>Setting the state tells the registered handlers of changes, as the host does.</summary>
        public StanDokumentuHandlowego Stan
        {
            get => Get<StanDokumentuHandlowego>();
            set
            {
                Set(value);
                foreach (var zmiana in HandelModule.Zmiany)
                {
                    // Of the handler's seven methods, this stub calls only ZmianaStanu, for every
                    // state that is set, and then Zatwierdzony when that state is Zatwierdzony.
                    // ZmianaWartości, ZmianaPozycji, WyliczenieCenyPozycji, ZmianaPłatności and
                    // Zatwierdzanie are never called here, unlike the host, which raises them on
                    // their own changes.
                    zmiana.ZmianaStanu(new ZmianaStanuDokumentuHandlowegoArgs(this, value));
                    if (value == StanDokumentuHandlowego.Zatwierdzony) zmiana.Zatwierdzony(new ZmianaDokumentuHandlowegoArgs(this));
                }
            }
        }

        public override string ToString() => Numer;
    }

    public partial class PozycjaDokHandlowego : GuidedRow
    {
        public DokumentHandlowy Dokument { get => Get<DokumentHandlowy>(); set => Set(value); }
        public Towar Towar { get => Get<Towar>(); set => Set(value); }
        public decimal Ilosc { get => Get<decimal>(); set => Set(value); }
    }

    public interface IZmianaDokumentuHandlowego
    {
        void ZmianaWartości(ZmianaDokumentuHandlowegoArgs args);
        void ZmianaPozycji(ZmianaPozycjiDokumentuArgs args);
        void WyliczenieCenyPozycji(WyliczenieCenyPozycjiDokumentuArgs args);
        void ZmianaPłatności(ZmianaDokumentuHandlowegoArgs args);
        void ZmianaStanu(ZmianaStanuDokumentuHandlowegoArgs args);
        void Zatwierdzanie(ZmianaDokumentuHandlowegoArgs args);
        void Zatwierdzony(ZmianaDokumentuHandlowegoArgs args);
    }

    public partial class ZmianaDokumentuHandlowegoArgs
    {
        public ZmianaDokumentuHandlowegoArgs(DokumentHandlowy dokument) { Dokument = dokument; }
        public DokumentHandlowy Dokument { get; }
    }

    public partial class ZmianaStanuDokumentuHandlowegoArgs : ZmianaDokumentuHandlowegoArgs
    {
        public ZmianaStanuDokumentuHandlowegoArgs(DokumentHandlowy dokument, StanDokumentuHandlowego nowyStan) : base(dokument) { NowyStan = nowyStan; }
        public StanDokumentuHandlowego NowyStan { get; }
    }

    public partial class ZmianaPozycjiDokumentuArgs { }

    public partial class WyliczenieCenyPozycjiDokumentuArgs { }

    /// <summary>Registers a handler of changes of trade documents with the host.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class ZmianaDokumentuHandlowegoAttribute : Attribute
    {
        public ZmianaDokumentuHandlowegoAttribute(Type handler) { Handler = handler; }
        public Type Handler { get; }
    }

    /// <summary>An action of the trade module's menu.</summary>
    public partial class HandelActionAttribute : ActionAttribute
    {
        public HandelActionAttribute(string caption) : base(caption) { }
    }
}

namespace Soneta.Handel.Extensions { internal static class NamespaceHolder { } }

namespace Soneta.Kasa.Extensions
{
    public static partial class EnumerableExtensions
    {
        public static void ForEachElement<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
