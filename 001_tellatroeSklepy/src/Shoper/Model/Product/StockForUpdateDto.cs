/*
 * Holds only the decimal stock quantity used in a stock update.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class StockForUpdateDto
    {
        public decimal stock { get; set; }
    }

}
