// Stand-in for the host ERP: the members that the Magento jobs' definitions read (a product's price,
// stock and attachments shown on the net with their data, the name of a configuration element's row,
// the external id of a synchronisation task's row).
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;

namespace Soneta.Towary
{
    public partial class Towar
    {
        public decimal CenaPodstawowa { get => Get<decimal>(); set => Set(value); }
        public decimal StanMagazynu { get => Get<decimal>(); set => Set(value); }
        public RowSet<Attachment> ZalacznikiWSieci =>
            new RowSet<Attachment>(() => Session.Tables["Attachments"].OfType<Attachment>().Where(a => a.Parent == this && a.WidocznyWSieci));
    }
}

namespace Soneta.Business.Db
{
    public partial class Attachment
    {
        public string DaneBase64 => Data == null ? null : Convert.ToBase64String(Data);
    }
}

namespace Soneta.Core
{
    public partial class ElemSysZewn
    {
        /// <summary>The name of the configuration element's row (such as a product group).</summary>
        public string Nazwa => Element?.ToString();
    }

    public partial class ZadanieZewnSynch
    {
        /// <summary>The external id of the task's row: that of its relation to the task's system.</summary>
        public string ZapisZewn => Session.Tables["RelacjeZewn"].OfType<RelacjaZewn>().FirstOrDefault(r => r.SystemZewn == SystemZewn && r.Zapis == Zapis)?.ZapisZewn;
    }
}
