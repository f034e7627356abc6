/*
 * Import item of type ListaPlac whose behaviour comes entirely from PkEwidencjaItem.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Ksiega;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class ListaPlac : PkEwidencjaItem
    {
        public ListaPlac() : base(ImportItemType.ListaPlac)
        {
        }
    }
}
