using System.Collections;
using Soneta.Business;

namespace tellatro.Integrator
{
    /// <summary>Konwerter wyników Get i Update dla danego klienta.</summary>
    internal interface IRowConverter
    {
        object ConvertGet(Session session, IList rows, bool shouldCheckRestrictions);

        object ConvertUpdate(Session session, IList rows, bool shouldCheckRestrictions);
    }
}
