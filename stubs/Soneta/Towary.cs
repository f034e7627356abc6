// Stand-in for the host ERP (Soneta.Towary): the goods table and its events. Only what the add-ons call.
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Core;

namespace Soneta.Towary
{
    using Soneta.Core;

    public partial class TowaryModule
    {
        private readonly Session session;
        private TowaryModule(Session session) { this.session = session; }
        public static TowaryModule GetInstance(ISessionable sessionable) => new TowaryModule(sessionable.Session);

        public static readonly RowSchema<TowarRow> TowarSchema = new RowSchema<TowarRow>();

        public TowarTable Towary => (TowarTable)session.Tables["Towary"];
        public CoreModule Core => CoreModule.GetInstance(session);

        public abstract partial class TowarRow : GuidedRow
        {
            public string Kod { get => Get<string>(); set => Set(value); }
            public string Nazwa { get => Get<string>(); set => Set(value); }
            public string EAN { get => Get<string>(); set => Set(value); }
        }

        public partial class TowarTable : Table
        {
            public Towar this[Guid guid] => Find<Towar>(t => t.Guid == guid);
            public Lookup<string, RowSet<Towar>> WgEAN => new Lookup<string, RowSet<Towar>>(e => new RowSet<Towar>(() => AllRows.OfType<Towar>().Where(t => t.EAN == e)));
        }
    }

    public partial class Towar : TowaryModule.TowarRow
    {
        /// <summary>Raised when a feature of the product is set.</summary>
        public event EventHandler FeatureModified;
        protected override void OnFeatureModified() => FeatureModified?.Invoke(this, EventArgs.Empty);
        public override string ToString() => Kod;
    }
}
