/*
 * Links one external shop product, known by id, name and EAN, to an internal product.
 * SetInitialProduct stores the starting product without checks, so that ValueChanged can compare
 * later edits against it. The setter checks pending tasks and then signals a session change.
 * Session comes from SystemZewn, so that must be set first.
 */
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Towary;
using Soneta.Tools;

namespace tellatro.e_Sklepy
{
    public class ProductMap
    {
        private Towar _originalProduct;
        private Towar _internalProduct;

        public Session Session => SystemZewn.Session;
        public object ExternalId { get; set; }
        public string ExternalName { get; set; }
        public string EAN { get; set; }

        public bool ValueChanged => _originalProduct != InternalProduct;
        public Towar InternalProduct
        {
            get => _internalProduct;
            set
            {
                // Assigning a different non-null product fails while that product has a pending
                // Add or Delete task for this shop; null or the same product passes.
                if (value != null && value != _internalProduct)
                {
                    var table = CoreModule.GetInstance(Session).ZadaniaZewnSynch;
                    if (table.WgSystemZewn[SystemZewn, value.Guid].Any(x =>
                        x.Akcja.Equals("Add") || x.Akcja.Equals("Delete")))
                        throw new Exception(CoreTools.Translate("Nie można modyfikować mapowania produktu ponieważ istnieją zadania synchronizacji powiązane z nim."));
                }
                _internalProduct = value;
                Session.InvokeChanged();
            }
        }
        public SystemZewnESklep SystemZewn { get; set; }

        public static bool IsReadOnlyExternalName() => true;

        public void SetInitialProduct(Towar internalProduct)
        {
            _internalProduct = internalProduct;
            _originalProduct = internalProduct;
        }
    }
}
