// Stand-in for the host ERP: the member that the e-shop jobs' definitions read besides those of the
// other shops (the name of a configuration element's row).
using Soneta.Business;

namespace Soneta.Core
{
    public partial class ElemSysZewn
    {
        /// <summary>The name of the configuration element's row (a product group's path, a producer's name).</summary>
        public string Nazwa => Element?.ToString();
    }
}
