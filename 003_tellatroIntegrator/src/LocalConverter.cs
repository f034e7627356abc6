/*
 * Serves in-process callers. Get results come back as a GetResult object holding the provider's
 * rows and a copy of its paging state, and updates go straight to Updater, whose result is
 * returned without serialization.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Soneta.Business;

namespace tellatro.Integrator
{
    /// <summary>Klasa pomocnicza do obsługi przetwarzania dla klientów.</summary>
    internal class LocalConverter : IRowConverter
    {
        private readonly BaseParams _pars;
        private readonly LastInfo _lastInfo;

        public LocalConverter(BaseParams pars, LastInfo lastInfo)
        {
            this._pars = pars;
            this._lastInfo = lastInfo;
        }

        public object ConvertGet(Session session, IList rows, bool shouldCheckRestrictions)
        {
            // Rows pass through unchanged, with no schema export, unlike in RemoteConverter.
            return new GetResult(rows)
                                   {
                                       LastRow = new LastInfo
                                       {
                                           Id = _lastInfo.Id,
                                           Date = _lastInfo.Date,
                                           End = _lastInfo.End
                                       }
                                   };
        }

        public object ConvertUpdate(Session session, IList rows, bool shouldCheckRestrictions)
        {
            Encoding enc;
            // The encoding that Updater reports is only needed for serialization, so it is
            // discarded here.
            return Updater.Update(session, rows, this._pars as UpdateParams, shouldCheckRestrictions, out enc);
        }
    }
}
