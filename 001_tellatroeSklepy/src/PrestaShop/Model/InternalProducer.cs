/*
 * Pairs an integer id with a string value and holds no logic.
 */
namespace tellatro.e_Sklepy.PrestaShop.Model
{
    public class InternalProducer
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
