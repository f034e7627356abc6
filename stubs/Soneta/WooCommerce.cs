// Stand-in for the host ERP: the members that the e-shop definitions of the Integrator read and
// write besides the generic form of a row (a product's price, the values of dictionary features).
using System.Linq;
using Soneta.Business;

namespace Soneta.Towary
{
    public partial class Towar
    {
        public decimal CenaPodstawowa { get => Get<decimal>(); set => Set(value); }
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
