/*
 * Immutable code and name pair; ConnectPayments shows it as "code - name".
 */
namespace tellatro.e_Sklepy
{
    public class PaymentMethod
    {
        public string Code { get; }
        public string Name { get; }

        public PaymentMethod(string code, string name)
        {
            Code = code;
            Name = name;
        }
    }
}
