// Stand-in for the host ERP: the members that the Shoper jobs read and write through the Integrator
// definitions (a product's stock and pictures, a document's parcel and shipping, a task's external id).
using System.Collections.Generic;
using System.Linq;
using Soneta.Business.Db;
using Soneta.Core;

namespace Soneta.Towary
{
    public partial class Towar
    {
        public decimal Stan { get => Get<decimal>(); set => Set(value); }
        /// <summary>The product's attachments shown on the net (its images in e-shops).</summary>
        public IEnumerable<Attachment> Zalaczniki => Session.Tables["Attachments"].OfType<Attachment>().Where(a => a.Parent == this && a.WidocznyWSieci).ToList();
    }
}

namespace Soneta.Handel
{
    public partial class DokumentHandlowy
    {
        /// <summary>The parcel's tracking number.</summary>
        public string ListPrzewozowy { get => Get<string>(); set => Set(value); }
        /// <summary>The shipping method's id in the shop.</summary>
        public string DostawaZewn { get => Get<string>(); set => Set(value); }
    }
}

namespace Soneta.Core
{
    public partial class ZadanieZewnSynch
    {
        /// <summary>The external id of the task's record in its system (from the record's relation).</summary>
        public string ZapisZewn => Session?.Tables["RelacjeZewn"].OfType<RelacjaZewn>()
            .FirstOrDefault(r => r.SystemZewn == SystemZewn && r.Zapis == Zapis)?.ZapisZewn;
    }
}
