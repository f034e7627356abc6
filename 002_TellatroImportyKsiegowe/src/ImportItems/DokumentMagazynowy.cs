/*
 * Imports a warehouse document as an "other" register entry. A duplicate needs the same number,
 * date, amount and entity. After the base class fills the header, the entity is set only when a
 * code is given, then the value.
 */
using Soneta.Business;
using Soneta.Core;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// Warehouse document registered among the other documents, with its value and contractor.
    /// </summary>
    public class DokumentMagazynowy : EwidencjaItem
    {
        public DokumentMagazynowy() : base(ImportItemType.DokumentMagazynowy)
        {
        }

        protected override DokEwidencji Create(ImportContext context)
        {
            return new InnaEwidencja();
        }

        protected override DokEwidencji Find(ImportContext context)
        {
            var podmiot = ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod);
            // Only the amount is compared, not the currency symbol.
            return FindEwidencja<InnaEwidencja>(context, Numer, Data, ewid => ewid.Wartosc.Value == Wartosc && ewid.Podmiot == podmiot);
        }

        protected override void AfterImport(ImportContext context, DokEwidencji ewidencja)
        {
            // Without a code the document keeps no entity.
            if (!string.IsNullOrEmpty(PodmiotKod))
                ewidencja.Podmiot = ZnajdzPodmiot(context, TypPodmiotu, PodmiotKod);
            SetWartosc(ewidencja);
        }
    }
}
