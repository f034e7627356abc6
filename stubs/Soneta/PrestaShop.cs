// Stand-in for the host ERP (Soneta.Towary, Soneta.Core, Soneta.Handel): the members of goods, tasks,
// configuration elements and trade documents that the PrestaShop jobs' Integrator definitions read.
using System.Collections.Generic;
using System.Linq;
using Soneta.Business.Db;

namespace Soneta.Towary
{
    public partial class TowaryModule
    {
        public abstract partial class TowarRow
        {
            /// <summary>The files attached to the product (e.g. its pictures).</summary>
            public IEnumerable<Attachment> Attachments => Session.Tables["Attachments"].OfType<Attachment>().Where(a => a.Parent == this).ToList();

            /// <summary>The product's quantity in stock, sent to the shops.</summary>
            public decimal StanMagazynu { get => Get<decimal>(); set => Set(value); }
        }
    }
}

namespace Soneta.Core
{
    public partial class ZadanieZewnSynch
    {
        /// <summary>The id of the task's row in the task's system, from the row's relation.</summary>
        public string ZapisZewn => Session?.Tables["RelacjeZewn"].OfType<RelacjaZewn>().FirstOrDefault(r => r.Zapis == Zapis && r.SystemZewn == SystemZewn)?.ZapisZewn;
    }

    public partial class ElemSysZewn
    {
        /// <summary>The name of the element's row (e.g. a product group), as the shop shows it.</summary>
        public string Nazwa => Element?.ToString();
    }
}

namespace Soneta.Handel
{
    public partial class HandelModule
    {
        public abstract partial class DokumentHandlowyRow
        {
            /// <summary>The shop's carrier of an order (its id there).</summary>
            public string Przewoznik { get => Get<string>(); set => Set(value); }
            /// <summary>The tracking number of the shipment.</summary>
            public string NumerPrzesylki { get => Get<string>(); set => Set(value); }
        }
    }
}
