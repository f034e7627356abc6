/*
 * Row source for Get: returns the rows and, through an out parameter, a LastInfo.
 */
using System.Collections;
using Soneta.Business;

namespace tellatro.Integrator
{
    /// <summary>Dostawca wierszy dla metody Get.</summary>
    internal interface IRowsProvider
    {
        IList GetRows(Session session, GetParams pars, bool shouldCheckRestrictions, out LastInfo lastInfo);
    }
}
