using System;
using Soneta.Business;
using Soneta.Core;
using Soneta.Ksiega;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// Base for items stored as PK ledger documents.
    /// </summary>
    public abstract class PkEwidencjaItem : EwidencjaItem
    {
        protected PkEwidencjaItem(ImportItemType itemType) : base(itemType)
        {
        }

        protected override DokEwidencji Create(ImportContext context)
        {
            return new PKEwidencja();
        }

        protected override DokEwidencji Find(ImportContext context)
        {
            // An existing document counts as a match only if it is of type PK with the same value
            // and the same counterparty. The counterparty is compared by reference after resolving
            // the code by its type, as AfterImport sets it.
            return FindEwidencja<DokEwidencji>(context, Numer, Data, ewid => {
                if ((int)ewid.Typ == (int)TypEwidencji.PK)
                {
                    if ((ewid.Wartosc.Value == Wartosc) && (ewid.Podmiot == (string.IsNullOrEmpty(PodmiotKod) ? null : ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod))))
                    {                        
                        return true;
                    }
                }
                return false;
            });
        }

        protected override void AfterImport(ImportContext context, DokEwidencji ewidencja)
        {
            // The counterparty is set only when a code is given, but the value is always set.
            if (!string.IsNullOrEmpty(PodmiotKod))
            {
                var pkEwidencja = ewidencja as PKEwidencja;
                if (pkEwidencja == null)
                    throw new ArgumentOutOfRangeException("ewidencja", "Wymagana jest PKEwidencja");

                pkEwidencja.SetPodmiot(ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod));
            }
            SetWartosc(ewidencja);
        }
    }
}
