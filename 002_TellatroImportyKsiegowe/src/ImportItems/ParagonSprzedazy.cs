/*
 * Import item of type ParagonSprzedazy with all behaviour inherited from DokumentHandlowy.
 */
using Soneta.Business;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class ParagonSprzedazy : DokumentHandlowy
    {
        public ParagonSprzedazy() : base(ImportItemType.ParagonSprzedazy)
        {
        }


    }
}
