/*
 * Stock and pricing payload: price and quantity are decimal, weight and the other two prices are
 * float, and gfx_id is a string.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class StockForCreationDto
    {
        public decimal price { get; set; }
        public decimal stock { get; set; }
        public float weight { get; set; }
        public float price_wholesale { get; set; }
        public float price_special { get; set; }
        public string gfx_id { get; set; }
    }
}
