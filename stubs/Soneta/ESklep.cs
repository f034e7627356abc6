// Stand-in for the host ERP (Soneta.Core): e-shops as external systems, their configuration
// elements, statuses, relations of rows to external records, synchronisation task keys, bar codes
// and the row types of CoreModule that the e-shop add-on names. Only what the add-ons call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core.Config;
using Soneta.Core.Enums;
using Soneta.Towary;

namespace Soneta.Core.Enums
{
    public enum RodzajESklepu { Magento, PrestaShop, NoveosShop, WooCommerce, GetIt }
}

namespace Soneta.Core
{
    /// <summary>The kind of a shop's configuration element; product groups and producers have one
    /// name per shop module.</summary>
    public enum RodzajElementuESklepu
    {
        Inny, MagazynTowarow, Technologia, Parametr, GrupaTowarow, Producent,
        Grupa = GrupaTowarow, KategorieProduktow = GrupaTowarow, KategorieProduktu = GrupaTowarow,
        KategoriaArtykułów = GrupaTowarow, ProducenciProduktow = Producent,
    }

    public interface IESklepyLicenceService
    {
        bool IsLicence(Session session);
    }

    public partial class CoreModule
    {
        public static readonly RowSchema<ElemSysZewnRow> ElemSysZewnSchema = new RowSchema<ElemSysZewnRow>();

        public RelacjaZewnTable RelacjeZewn => (RelacjaZewnTable)session.Tables["RelacjeZewn"];
        public KodKreskowyTable KodyKreskowe => (KodKreskowyTable)session.Tables["KodyKreskowe"];

        public partial class CoreConfig
        {
            public ConfigNode.SklepyInternetoweSettingsLeaf SklepyInternetoweSettings => Setting<ConfigNode.SklepyInternetoweSettingsLeaf>();
        }

        public static partial class ConfigNode
        {
            public partial class SklepyInternetoweSettingsLeaf
            {
                public bool ZapisujLogi { get; set; }
                public string ŚcieżkaDoPlikuZLogami { get; set; }
            }

            public static partial class SystemZewnSettingsNode
            {
                public partial class OgolneLeaf : SystemZewnSettingsKomunikacja
                {
                    public string Serwer { get; set; }
                }
            }
        }

        public abstract partial class SystemZewnRow : GuidedRow
        {
            public TypSystemuZewn Typ { get => Get<TypSystemuZewn>(); set => Set(value); }
        }

        public abstract partial class ElemSysZewnRow : GuidedRow
        {
            public SystemZewn SystemZewn { get => Get<SystemZewn>(); set => Set(value); }
            public Row Element { get => Get<Row>(); set => Set(value); }
            public RodzajElementuESklepu Rodzaj { get => Get<RodzajElementuESklepu>(); set => Set(value); }
            public string ElementZewn { get => Get<string>(); set => Set(value); }
        }

        public abstract partial class RelacjaZewnRow : GuidedRow
        {
            public SystemZewn SystemZewn { get => Get<SystemZewn>(); set => Set(value); }
        }

        public partial class RelacjaZewnTable : Table
        {
            public Lookup<string, Guid, RowSet<RelacjaZewn>> WgZapis =>
                new Lookup<string, Guid, RowSet<RelacjaZewn>>((t, z) => new RowSet<RelacjaZewn>(() => AllRows.OfType<RelacjaZewn>().Where(r => r.ZapisTabela == t && r.Zapis == z)));
            public SystemZewnKey<RelacjaZewn> WgSystemZewn => new SystemZewnKey<RelacjaZewn>(this, r => r.SystemZewn, r => r.Zapis);
        }

        public partial class KodKreskowyTable : Table
        {
            public Lookup<string, SubTable> WgKodu => new Lookup<string, SubTable>(k => Filter<KodKreskowy>(r => r.Kod == k));
        }
    }

    /// <summary>Rows of a table that belong to an external system, or to a system and a record.</summary>
    public partial class SystemZewnKey<T> : IEnumerable<T> where T : Row
    {
        private readonly Table table;
        private readonly Func<T, SystemZewn> system;
        private readonly Func<T, Guid> zapis;

        internal SystemZewnKey(Table table, Func<T, SystemZewn> system, Func<T, Guid> zapis)
        {
            this.table = table;
            this.system = system;
            this.zapis = zapis;
        }

        public RowSet<T> this[SystemZewn systemZewn] => new RowSet<T>(() => table.OfType<T>().Where(r => system(r) == systemZewn));
        public RowSet<T> this[SystemZewn systemZewn, Guid guid] => new RowSet<T>(() => table.OfType<T>().Where(r => system(r) == systemZewn && zapis(r) == guid));
        public IEnumerator<T> GetEnumerator() => table.OfType<T>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>An e-shop: an external system of type ESklep with the shop's settings.</summary>
    public partial class SystemZewnESklep : SystemZewn
    {
        public SystemZewnESklep() { Typ = TypSystemuZewn.ESklep; }

        public new SystemZewnESklepSettings Config => (SystemZewnESklepSettings)base.Config;
        protected override SystemZewnSettingsKomunikacja CreateConfig() => new SystemZewnESklepSettings();
        public KomunikacjaSettings KomunikacjaConfig { get; } = new KomunikacjaSettings();
        public Login Login => Session.Login;
        public RowSet<SysZewnStatus> SysZewnStatusy =>
            new RowSet<SysZewnStatus>(() => Session.Tables["SysZewnStatusy"].OfType<SysZewnStatus>().Where(s => s.SystemZewn == this));

        /// <summary>A product is shown in the shop when it meets the shop's product condition (all
        /// products when there is none).</summary>
        public bool CzyTowarWidoczny(TowaryModule.TowarRow towar) =>
            string.IsNullOrEmpty(Config.WarunekTowarow) || RowCondition.Compile(Config.WarunekTowarow).IsTrue(towar);

        public bool CzyZalacznikWidoczny(BusinessModule.AttachmentRow attachment) => attachment.WidocznyWSieci;

        public partial class KomunikacjaSettings
        {
            /// <summary>The shop's access token kept between calls.</summary>
            public object Token { get; set; }
        }
    }

    /// <summary>An external record that a row of the database stands for in a system.</summary>
    public partial class RelacjaZewn : CoreModule.RelacjaZewnRow
    {
        public Guid Zapis { get => Get<Guid>(); set => Set(value); }
        public string ZapisTabela { get => Get<string>(); set => Set(value); }
        public string ZapisZewn { get => Get<string>(); set => Set(value); }
        public override string ToString() => $"{SystemZewn} {ZapisTabela} {ZapisZewn}";
    }

    /// <summary>A status of documents in an external system: orders in it are downloaded, and the
    /// status before which they are.</summary>
    public partial class SysZewnStatus : GuidedRow
    {
        public SystemZewn SystemZewn { get => Get<SystemZewn>(); set => Set(value); }
        public string StatusZewn { get => Get<string>(); set => Set(value); }
        public bool Pobieranie { get => Get<bool>(); set => Set(value); }
        public string StatusPrzed { get => Get<string>(); set => Set(value); }
        public override string ToString() => StatusZewn;
    }

    public partial class KodKreskowy : GuidedRow
    {
        public string Kod { get => Get<string>(); set => Set(value); }
        public bool Obcy { get => Get<bool>(); set => Set(value); }
        public Row Zapis { get => Get<Row>(); set => Set(value); }
    }
}

namespace Soneta.Core.Config
{
    using Soneta.Core;

    public partial class SystemZewnESklepSettings : CoreModule.ConfigNode.SystemZewnSettingsNode.OgolneLeaf
    {
        public RodzajESklepu Rodzaj { get; set; }
        public string HasloApi { get; set; }
        public string NazwaWidokuSklepu { get; set; }
        public bool ZadaniaSynchTow { get; set; }
        public bool ZadaniaSynchObraz { get; set; }
        public bool ZadaniaSynchStatusZewn { get; set; }
        /// <summary>One setting with Ogolne.ZadaniaSynchStanTow.</summary>
        public bool ZadaniaSynchStanTow { get => Ogolne.ZadaniaSynchStanTow; set => Ogolne.ZadaniaSynchStanTow = value; }
        public bool ZadaniaSynchKonfig { get; set; }
        public int IloscMapowanychTowarow { get; set; }
        public string DomyslnyZestawCech { get; set; }
        /// <summary>The condition on products that the shop shows (empty: all).</summary>
        public string WarunekTowarow { get; set; }
        public OgolneSettings Ogolne { get; } = new OgolneSettings();

        public partial class OgolneSettings
        {
            public bool ZadaniaSynchStanTow { get; set; }
            public bool ZadaniaSynchDok { get; set; }
        }
    }
}

namespace Soneta.Business.Db
{
    /// <summary>An entry of a dictionary of the host, such as a product group.</summary>
    public partial class DictionaryItem : GuidedRow
    {
        public string Category { get => Get<string>(); set => Set(value); }
        public string Value { get => Get<string>(); set => Set(value); }
        public override string ToString() => Value;
    }
}
