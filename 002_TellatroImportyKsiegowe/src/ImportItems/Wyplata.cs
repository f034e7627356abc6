/*
 * Payment import item whose Wyplata type makes Zaplata build an outflow row.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using Soneta.Kasa;

    public class Wyplata : Zaplata
    {
        public Wyplata() : base(ImportItemType.Wyplata)
        {
        }
    }
}
