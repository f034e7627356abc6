/*
 * Payment import item whose Wplata type makes Zaplata build an inflow row.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using Soneta.Kasa;

    public class Wplata : Zaplata
    {
        public Wplata() : base(ImportItemType.Wplata)
        {
        }
    }
}
