// Stand-in for the host ERP: the name of a configuration element's row, which the e-shop jobs'
// definitions read (Magento's, PrestaShop's, Shoper's and WooCommerce's).
using Soneta.Business;

namespace Soneta.Core
{
    public partial class ElemSysZewn
    {
        /// <summary>The name of the configuration element's row (a product group's path, a producer's name).</summary>
        public string Nazwa => Element?.ToString();
    }
}
