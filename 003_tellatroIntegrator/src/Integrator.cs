/*
 * Entry point for integration requests. Get picks a row provider from Search and from whether
 * LastDate is set, lets it read rows and paging state, and passes them to a local or remote
 * converter chosen by LocalRequest. Update deserializes the Data XML and hands its rows to the
 * same kind of converter. Both read the integrator settings from the session's core module and,
 * when logging is on, append the request and its converted result to a log file.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using Soneta.Core;
using Soneta.Business.Licence;
using Soneta.Types;
using Soneta.Core.Config;

namespace tellatro.Integrator
{
    /// <summary>Interfejs integratora. Jednym z jego głównych zadań jest komunikacja z AdaptersManager.</summary>
    public class Integrator : IIntegrator
    {
        public Integrator(Soneta.Business.Session session)
        {
            this.Session = session;
            // The add-in licence is checked when the instance is built. LicenceService treats any
            // exception from this same call as a missing licence.
            Soneta.Business.Licence.TellatroLicence.AddInLicenceCheck(this.Session.Login, "Soneta", "tellatro.Integrator", Date.Empty);
        }

        public Soneta.Business.Session Session { get; set; }

        /// <summary>
        /// Read on every access, so a settings change takes effect on the next call. The value
        /// serves both as the provider's API key flag and as the converter's restriction flag.
        /// </summary>
        private bool ApiKeyRequired => CoreModule.GetInstance(this.Session).Config.IntegratorSettings.KomunikacjaTylkoZKluczemAPI;

        public object Get(GetParams pars)
        {
            return Integrator.Internal.Get(pars, this.Session, this.ApiKeyRequired);
        }

        public object Update(UpdateParams pars)
        {
            return Integrator.Internal.Update(pars, this.Session, this.ApiKeyRequired);
        }

        internal class Internal
        {
            internal static object Get(GetParams @params, Soneta.Business.Session session, bool shouldCheckRestrictions = false)
            {
                IntegratorSettings settings = CoreModule.GetInstance(session).Config.IntegratorSettings;
                string logPath = settings.ŚcieżkaDoPlikuZLogami;
                bool writeLogs = settings.ZapisujLogi;

                LastInfo lastInfo;
                // Search 0 with LastDate set selects changed rows. A provider may return null, as
                // TaskRowsProvider does when no system matches, so an empty array keeps the
                // converter input non-null.
                IList rows = RowProviderFactory.GetProvider(@params.Search, @params.LastDate != DateTime.MinValue)
                                 .GetRows(session, @params, shouldCheckRestrictions, out lastInfo)
                             ?? new Soneta.Business.Row[0];

                object result = RowConverterFactory.GetConverter(@params, lastInfo).ConvertGet(session, rows, shouldCheckRestrictions);
                if (writeLogs)
                {
                    // The generator is disposed right after writing, so the log file is opened and
                    // closed once per request.
                    using (var logGenerator = new LogFileGenerator(logPath))
                    {
                        logGenerator.WriteGetLog(result, @params);
                    }
                }

                return result;
            }

            internal static object Update(UpdateParams @params, Soneta.Business.Session session, bool shouldCheckRestrictions = false)
            {
                IntegratorSettings settings = CoreModule.GetInstance(session).Config.IntegratorSettings;
                string logPath = settings.ŚcieżkaDoPlikuZLogami;
                bool writeLogs = settings.ZapisujLogi;

                var serializer = new XmlSerializer(typeof(UpdateParamsData));
                using (TextReader reader = new StringReader(@params.Data))
                {
                    // Data must hold an UpdateParamsData document. A malformed string makes
                    // Deserialize throw before any row is processed.
                    var data = (UpdateParamsData)serializer.Deserialize(reader);
                    // Updates carry no paging state, so no LastInfo is passed.
                    object result = RowConverterFactory.GetConverter(@params, null).ConvertUpdate(session, data.Rows, shouldCheckRestrictions);
                    if (writeLogs)
                    {
                        using (var logGenerator = new LogFileGenerator(logPath))
                        {
                            logGenerator.WriteUpdateLog(result, @params);
                        }
                    }

                    return result;
                }
            }
        }
    }
}
