namespace tellatro.e_Sklepy.PrestaShop.Model.Other
{
    /// <summary>
    /// The answer of the InPost module about an order: the chosen point.
    /// </summary>
    public class InpostPoint
    {
        public long id_order { get; set; }
        public ParcelLocker point { get; set; }
    }
}
