/*
 * Serves external callers by turning rows into XML text. For Get, it finds the active integration
 * schema definition for SchemaName and TableName and, when asked, checks that the calling system
 * may read with it. It then exports each row through that definition, wraps the strings and paging
 * state in a GetResult, and serializes that in the definition's encoding. For Update, it
 * serializes Updater's result in the encoding that Updater reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Extensions;
using Soneta.Tools;
using Soneta.Xml;

namespace tellatro.Integrator
{
    /// <summary>Klasa pomocnicza do obsługi przetwarzania dla klientów zewnętrznych.</summary>
    internal class RemoteConverter : IRowConverter
    {
        private readonly BaseParams _pars;
        private readonly LastInfo _lastInfo;

        public RemoteConverter(BaseParams pars, LastInfo lastInfo)
        {
            this._pars = pars;
            this._lastInfo = lastInfo;
        }

        public object ConvertGet(Session session, IList rows, bool shouldCheckRestrictions)
        {
            // A definition qualifies only if it sits under the Integracja selector, its Nazwa and
            // TableName match, and its Blokada is off. The first one found is used.
            DefXmlNagIntegrator defXml = CoreModule.GetInstance(session).DefsXmlNag
                                                .WgSelektor[SelektorDefXml.Integracja].Cast<DefXmlNagIntegrator>()
                                                .FirstOrDefault(
                                                    n =>
                                                    n.Nazwa == this._pars.SchemaName &&
                                                     n.TableName == this._pars.TableName && ! n.Blokada);
            if (defXml == null)
            {
                throw new Exception(CoreTools.TranslateFormat("Brak aktywnej definicji schematu o nazwie '{0}' dla tabeli '{1}.",
                                                this._pars.SchemaName, this._pars.TableName));
            }
            
            GetParams pars = (this._pars as GetParams);
            // With restrictions on, ExternalSystem must be the GUID of a system that has
            // Udostepnianie enabled and is linked to this definition. The link's Get must be
            // RowOnly, or RowOrChanges when Search is 3.
            if (shouldCheckRestrictions && !defXml.IsApplicableTo(
                pars.ExternalSystem, x => x.Get == GetRestriction.RowOnly || (x.Get == GetRestriction.RowOrChanges && pars.Search == 3)))
            {
                throw new Exception("Niedozwolona próba pobrania danych.");
            }

            var newRowsList = new List<string>();
            var propertyCalculator = defXml.GetPropertyCalculator(defXml.DefXmlElemRoot);
            foreach (var row in rows)
            {
                // These values are put into the calculator's dictionary before each row's export,
                // so they are in place while that row is processed.
                if (pars != null)
                {
                    propertyCalculator?.AddToDict("EXTERNAL_PARAM_ActionName", pars.ActionName);
                    propertyCalculator?.AddToDict("EXTERNAL_PARAM_ExternalSystem", pars.ExternalSystem);
                }

                if (!string.IsNullOrEmpty(this._pars.SchemaParam))
                {
                    propertyCalculator?.AddToDict("EXTERNAL_PARAM_Integrator", this._pars.SchemaParam);
                }

                // Each row is exported with AddInfo off and becomes one string entry of the
                // result.
                newRowsList.Add(defXml.ProcessExport(new ImportExportInfo { SourceRow = (Row)row, AddInfo = false }));
            }
                
            // ResultDataFormat arrives as an int, 1 by default in GetParams. It is cast to the
            // enum that RowContainer uses to choose between CDATA and raw XML.
            var globalResult = new GetResult(newRowsList, (ResultDataFormat)((GetParams)this._pars).ResultDataFormat)
                                   {
                                       LastRow = new LastInfo
                                                     {
                                                         Id = this._lastInfo.Id,
                                                         Date = this._lastInfo.Date,
                                                         End = this._lastInfo.End
                                                     }
                                   };
            var namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            // KodowanieZnakow names the encoding. Serializer drops the byte order mark for the
            // UTF-8, UTF-16 and UTF-32 encodings.
            var encoding = Encoding.GetEncoding(defXml.KodowanieZnakow);
            return Serializer.SerializeObject(globalResult, encoding, namespaces);
        }

        public object ConvertUpdate(Session session, IList rows, bool shouldCheckRestrictions)
        {
            var namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            Encoding encoding;
            var update = Updater.Update(session, rows, this._pars as UpdateParams, shouldCheckRestrictions, out encoding);
            return Serializer.SerializeObject(update, encoding, namespaces);
        }
    }
}
