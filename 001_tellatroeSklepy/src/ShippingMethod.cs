/*
 * Immutable code and name pair describing a shipping method reported by a shop.
 */
namespace tellatro.e_Sklepy
{
    public class ShippingMethod
    {
        public string Code { get; }
        public string Name { get; }

        public ShippingMethod(string code, string name)
        {
            Code = code;
            Name = name;
        }
    }
}
