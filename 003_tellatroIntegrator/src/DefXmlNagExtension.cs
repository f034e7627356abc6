using Soneta.Business;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Xml;
using System;

namespace tellatro.Integrator
{
    /// <summary>Metody pomocnicze do DefXmlNag dla klasy integratora</summary>
    internal static class DefXmlNagExtension
    {
        /// <summary>Sprawdza wskazany system zewnętrzny 
        /// i jeśli pozwolony, szuka definicji kojarzonej z danym DefXmlNag.</summary>
        /// <param name="defXmlNag">Sprawdzana <see cref="DefXmlNag"/></param>
        /// <param name="externalSystem">System, na który patrzymy</param>
        /// <param name="check">Funkcja określająca, jaki stan jest ok.</param>
        /// <returns>Czy w tym wypadku restrykcja sygnalizuje dozwoloną akcję</returns>
        internal static bool IsApplicableTo(
            this DefXmlNag defXmlNag,
            string externalSystem,
            Func<SystemZewnDefXmlNag, bool> check)
        {
            var coreModule = defXmlNag.Module;

            // externalSystem must be a Guid string. A symbol or an empty value makes the method
            // return false.
            bool hasValidGuid = Guid.TryParse(externalSystem, out Guid systemZewnGuid);
            SystemZewn systemZewn = hasValidGuid
                ? coreModule.SystemyZewn[systemZewnGuid]
                : null;
            // Sharing must be enabled in the external system's configuration before the
            // per-definition restriction is consulted.
            bool controlAccesOpen = hasValidGuid &&  systemZewn != null && systemZewn.Config.Udostepnianie;

            SystemZewnDefXmlNag systemZewnDefXmlNag = controlAccesOpen
                ? coreModule.SysZewnDefXmls.WgSystemZewn[systemZewn, defXmlNag]
                : null;

            // A missing system, disabled sharing or a missing assignment denies the action. check
            // runs only when all three are present.
            return controlAccesOpen
                && systemZewnDefXmlNag != null
                && check(systemZewnDefXmlNag);
        }
    }
}
