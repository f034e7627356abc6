/*
 * Reports whether the add-in licence is present: the check counts as passed unless it throws, and
 * any exception at all gives false.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Types;
using Soneta.Business.Licence;

namespace tellatro.e_Sklepy
{
    public class LicenceService : IESklepyLicenceService
    {
        bool IESklepyLicenceService.IsLicence(Session session)
        {
            bool wynik = true;
            try
            {
                session.Login.AddInLicenceCheck("Soneta", "tellatro.e-Sklepy", Date.Empty);                
            }
            catch 
            {
                wynik = false;
            }
            return wynik;
        }
    }
}
