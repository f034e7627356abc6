// Stand-in for the host ERP (Soneta.Core): CoreModule with its settings and tables of external
// systems, synchronisation tasks and XML definitions. Only what the add-ons call.
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Core.Config;

namespace Soneta.Core
{
    public enum TypSystemuZewn { Inny, Integracja, ESklep }

    public enum SelektorDefXml { Inna, Integracja }

    public enum GetRestriction { RowOnly, RowOrChanges }

    public interface IIntegratorLicenceService
    {
        bool IsLicence(Session session);
    }

    public partial class CoreModule
    {
        private readonly Session session;

        private CoreModule(Session session) { this.session = session; }

        public static CoreModule GetInstance(ISessionable sessionable) => new CoreModule(sessionable.Session);

        public CoreConfig Config => new CoreConfig(session.Login.Database);
        public SystemZewnTable SystemyZewn => (SystemZewnTable)session.Tables["SystemyZewn"];
        public ZadanieZewnSynchTable ZadaniaZewnSynch => (ZadanieZewnSynchTable)session.Tables["ZadaniaZewnSynch"];
        public DefXmlNagTable DefsXmlNag => (DefXmlNagTable)session.Tables["DefsXmlNag"];
        public DefXmlFiltrTable DefXmlFiltry => (DefXmlFiltrTable)session.Tables["DefXmlFiltry"];
        public SystemZewnDefXmlNagTable SysZewnDefXmls => (SystemZewnDefXmlNagTable)session.Tables["SysZewnDefXmls"];

        public partial class CoreConfig
        {
            private readonly Soneta.Business.Database database;
            internal CoreConfig(Soneta.Business.Database database) { this.database = database; }

            public IntegratorSettings IntegratorSettings => Setting<IntegratorSettings>();

            private T Setting<T>() where T : new()
            {
                if (!database.Settings.TryGetValue(typeof(T), out var value)) database.Settings[typeof(T)] = value = new T();
                return (T)value;
            }
        }

        public partial class SystemZewnTable : Table
        {
            public SystemZewn this[Guid guid] => AllRows.OfType<SystemZewn>().FirstOrDefault(s => s.Guid == guid);
            public SymbolKey WgSymbol => new SymbolKey(this);

            /// <summary>Systems by symbol, or those meeting a condition.</summary>
            public partial class SymbolKey
            {
                private readonly SystemZewnTable table;
                internal SymbolKey(SystemZewnTable table) { this.table = table; }
                public SystemZewn this[string symbol] => table.Find<SystemZewn>(s => s.Symbol == symbol);
                public SubTable this[RowCondition condition] => table.Filter<SystemZewn>(condition.IsTrue);
            }
        }

        public partial class ZadanieZewnSynchTable : Table
        {
            public Lookup<string, SystemZewn, SubTable> WgTabela =>
                new Lookup<string, SystemZewn, SubTable>((t, s) => Filter<ZadanieZewnSynch>(z => z.ZapisTabela == t && z.SystemZewn == s));
            public SystemZewnKey<ZadanieZewnSynch> WgSystemZewn => new SystemZewnKey<ZadanieZewnSynch>(this, z => z.SystemZewn, z => z.Zapis);
        }

        public partial class DefXmlNagTable : Table
        {
            public Lookup<SelektorDefXml, IEnumerable<DefXmlNag>> WgSelektor =>
                new Lookup<SelektorDefXml, IEnumerable<DefXmlNag>>(k => AllRows.OfType<DefXmlNag>().Where(d => d.Selektor == k).ToList());
        }

        public partial class DefXmlFiltrTable : Table
        {
            public Lookup<string, Operator, DefXmlFiltr> WgNazwaOperator =>
                new Lookup<string, Operator, DefXmlFiltr>((n, o) => AllRows.OfType<DefXmlFiltr>().FirstOrDefault(f => f.Nazwa == n && f.Operator == o));
        }

        public partial class SystemZewnDefXmlNagTable : Table
        {
            public Lookup<SystemZewn, DefXmlNag, SystemZewnDefXmlNag> WgSystemZewn =>
                new Lookup<SystemZewn, DefXmlNag, SystemZewnDefXmlNag>((s, d) =>
                    AllRows.OfType<SystemZewnDefXmlNag>().FirstOrDefault(x => x.SystemZewn == s && x.DefXml == d));
        }
    }

    /// <summary>A key read by indexer.</summary>
    public partial class Lookup<TKey, TResult>
    {
        private readonly Func<TKey, TResult> find;
        public Lookup(Func<TKey, TResult> find) { this.find = find; }
        public TResult this[TKey key] => find(key);
    }

    public partial class Lookup<TKey1, TKey2, TResult>
    {
        private readonly Func<TKey1, TKey2, TResult> find;
        public Lookup(Func<TKey1, TKey2, TResult> find) { this.find = find; }
        public TResult this[TKey1 key1, TKey2 key2] => find(key1, key2);
    }

    public partial class SystemZewn : CoreModule.SystemZewnRow
    {
        private SystemZewnSettingsKomunikacja config;

        public string Symbol { get => Get<string>(); set => Set(value); }
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public bool Blokada { get => Get<bool>(); set => Set(value); }
        public SystemZewnSettingsKomunikacja Config => config ?? (config = CreateConfig());
        protected virtual SystemZewnSettingsKomunikacja CreateConfig() => new SystemZewnSettingsKomunikacja();
        public RowSet<ElemSysZewn> ElementySysZewn =>
            new RowSet<ElemSysZewn>(() => Session.Tables["ElementySysZewn"].OfType<ElemSysZewn>().Where(e => e.SystemZewn == this));
        public override string ToString() => Symbol;
    }

    public partial class ElemSysZewn : CoreModule.ElemSysZewnRow
    {
        public override string ToString() => Element?.ToString();
    }

    /// <summary>An import definition element of an external system.</summary>
    public partial class SysZewnImpDef : GuidedRow
    {
        public string Tabela { get => Get<string>(); set => Set(value); }
        public string Akcja { get => Get<string>(); set => Set(value); }
        public string DownloadSchema { get => Get<string>(); set => Set(value); }
        public string UpdateSchema { get => Get<string>(); set => Set(value); }
        public string AfterSyncSchema { get => Get<string>(); set => Set(value); }
        public override string ToString() => $"{Tabela} {Akcja}";
    }

    public partial class ZadanieZewnSynch : GuidedRow
    {
        public SystemZewn SystemZewn { get => Get<SystemZewn>(); set => Set(value); }
        public Guid Zapis { get => Get<Guid>(); set => Set(value); }
        public string ZapisTabela { get => Get<string>(); set => Set(value); }
        public string Akcja { get => Get<string>(); set => Set(value); }
        public DateTime Data { get => Get<DateTime>(); set => Set(value); }
        public override string ToString() => $"{SystemZewn} {ZapisTabela} {Akcja}";
    }

    public partial class DefXmlFiltr : GuidedRow
    {
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public Operator Operator { get => Get<Operator>(); set => Set(value); }
        public string Filtr { get => Get<string>(); set => Set(value); }
    }

    public partial class SystemZewnDefXmlNag : GuidedRow
    {
        public SystemZewn SystemZewn { get => Get<SystemZewn>(); set => Set(value); }
        public DefXmlNag DefXml { get => Get<DefXmlNag>(); set => Set(value); }
        public bool Update { get => Get<bool>(); set => Set(value); }
        public GetRestriction Get { get => base.Get<GetRestriction>(); set => Set(value); }
    }
}

namespace Soneta.Core.Config
{
    public partial class IntegratorSettings
    {
        public bool KomunikacjaTylkoZKluczemAPI { get; set; }
        public string ŚcieżkaDoPlikuZLogami { get; set; }
        public bool ZapisujLogi { get; set; }
    }

    public partial class SystemZewnSettingsKomunikacja
    {
        /// <summary>The address of the remote system's service.</summary>
        public string Adres { get; set; }
        public string Baza { get; set; }
        public string Login { get; set; }
        public string Haslo { get; set; }
        public string KluczApi { get; set; }
        public int RowCount { get; set; } = 100;
        public bool Udostepnianie { get; set; }
    }
}
