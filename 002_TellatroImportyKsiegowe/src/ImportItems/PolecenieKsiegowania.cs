/*
 * Import item of type Pk that creates and matches PK documents through PkEwidencjaItem unchanged.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Ksiega;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public sealed class PolecenieKsiegowania : PkEwidencjaItem
    {
        public PolecenieKsiegowania() : base(ImportItemType.Pk)
        {
        }

    }
}
