/*
 * Reports whether the add-in licence check passes for the session's login.
 */
using Soneta.Business;
using Soneta.Types;

namespace Soneta.Integrator
{
    public class LicenceService : Soneta.Core.IIntegratorLicenceService
    {
        public bool IsLicence(Session session)
        {
            bool result = true;
            try
            {
                Soneta.Business.Licence.TellatroLicence.AddInLicenceCheck(session.Login,
                    "Soneta", "tellatro.Integrator", Date.Empty);
            }
            catch
            {
                // Any exception from the check counts as no licence.
                result = false;
            }
            
            return result;
        }
    }
}
