// Stand-in for the host ERP (Soneta.Towary): the member of goods that the PrestaShop jobs' Integrator
// definitions read besides those of the other shops (all the files attached to a product).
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
        }
    }
}
