// Stand-in for the host ERP: the members that the WooCommerce definitions of the Integrator read
// and write (a product's price, the external relations of products and documents, attachments' data
// as text, the values of dictionary features). Only what those definitions use.
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;

namespace Soneta.Towary
{
    public partial class Towar
    {
        public decimal CenaPodstawowa { get => Get<decimal>(); set => Set(value); }
        public RowSet<RelacjaZewn> RelacjeZewn => this.Relacje();
    }
}

namespace Soneta.Handel
{
    public partial class DokumentHandlowy
    {
        public RowSet<RelacjaZewn> RelacjeZewn => this.Relacje();
    }
}

namespace Soneta.Business
{
    public partial class FeatureDefinition
    {
        /// <summary>The values a dictionary feature takes: the dictionary entries of the feature's name.</summary>
        public RowSet<Db.DictionaryItem> Slownik =>
            new RowSet<Db.DictionaryItem>(() => Session.Tables["Dictionary"].OfType<Db.DictionaryItem>().Where(d => d.Category == Name));
    }
}

namespace Soneta.Business.Db
{
    public partial class BusinessModule
    {
        public abstract partial class AttachmentRow
        {
            /// <summary>The file's content as base64 text.</summary>
            public string DataBase64 { get => Data == null ? null : Convert.ToBase64String(Data); set => Data = Convert.FromBase64String(value); }
        }
    }
}

namespace Soneta.Core
{
    public partial class RelacjaZewn
    {
        public string SystemZewnSymbol => SystemZewn?.Symbol;
    }

    public static partial class RelacjeExtensions
    {
        public static RowSet<RelacjaZewn> Relacje(this GuidedRow row) =>
            new RowSet<RelacjaZewn>(() => row.Session.Tables["RelacjeZewn"].OfType<RelacjaZewn>().Where(r => r.Zapis == row.Guid));
    }
}
