/*
 * Common base for shop facades that keeps the shop record and credentials. It resolves the log
 * file path once from the shop session's core module settings, and leaves it empty when logging is
 * switched off.
 */
using System.Net;
using Soneta.Business;
using Soneta.Core;

namespace tellatro.e_Sklepy
{
    public abstract class FacadeBase
    {
        protected FacadeBase(ICredentials credentials, SystemZewnESklep system)
        {
            var coreModule = CoreModule.GetInstance(system.Session);
            Credentials = credentials;
            System = system;
            LogPath = coreModule.Config.SklepyInternetoweSettings.ZapisujLogi
                ? coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami
                : string.Empty;
        }

        protected SystemZewnESklep System { get; }
        protected ICredentials Credentials { get; }
        protected string LogPath { get; }
    }
}
