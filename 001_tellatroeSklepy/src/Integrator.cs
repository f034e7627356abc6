/*
 * Forwards Get and Update calls to the integrator library's internal entry point with the given
 * session, and returns each result as a string.
 */
using tellatro.Integrator;
using Soneta.Business;

namespace tellatro.e_Sklepy
{
	internal class Integrator
	{
		internal static string Get(Session session, GetParams @params) => global::tellatro.Integrator.Integrator.Internal.Get(@params, session, false).ToString();

		internal static string Update(Session session, UpdateParams @params) => global::tellatro.Integrator.Integrator.Internal.Update(@params, session, false).ToString();
	}
}
