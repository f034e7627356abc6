/*
 * Binds the "parcels" resource to the Parcel entity and adds nothing beyond the inherited members.
 */
using tellatro.e_Sklepy.Shoper.Model.Orders;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class ParcelFactory : ShoperGenericFactory<Parcel>
    {
        public ParcelFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "parcels";
    }
}
