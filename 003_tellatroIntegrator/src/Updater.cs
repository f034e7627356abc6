/*
 * Imports a batch of XML rows through an active integration schema definition and returns one
 * UpdateInfo per input row. First it finds the unblocked Integracja definition matching SchemaName
 * and TableName, and when asked, checks that ExternalSystem may update through it; these two
 * failures throw out of Update. Each row is then imported in its own session and transaction,
 * committed and saved, and if ResultSchemaName is set, the saved row is exported through that
 * second definition. A failure inside a row, a missing result definition included, is caught and
 * reported as an Error entry for that row, and the loop moves on to the next row.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Soneta.Business;
using Soneta.Core;
using Soneta.Tools;

namespace tellatro.Integrator
{
    internal class Updater
    {
        public static UpdateResult Update(Session Session, IList rows, UpdateParams pars,
            bool shouldCheckRestrictions, out Encoding encoding)
        {
            var result = new UpdateResult();
            // Defaults to UTF8 and is overwritten by each row that is exported, so the caller gets
            // the result definition's encoding only when an export ran.
            encoding = Encoding.UTF8;

            // A null or empty list returns an empty result without looking up any definition.
            if (rows != null && rows.Count > 0)
            {
                var schemaDefinition = CoreModule.GetInstance(Session).DefsXmlNag.WgSelektor[
                        SelektorDefXml.Integracja]
                    .Cast<DefXmlNagIntegrator>()
                    .FirstOrDefault(n => n.Nazwa == pars.SchemaName && n.TableName == pars.TableName && !n.Blokada);

                if (schemaDefinition == null)
                {
                    throw new Exception(CoreTools.TranslateFormat(
                        @"Brak aktywnej definicji schematu o nazwie '{0}' dla tabeli '{1}.", pars.SchemaName,
                        pars.TableName));
                }

                if (shouldCheckRestrictions)
                {
                    if (!schemaDefinition.IsApplicableTo(pars.ExternalSystem, x => x.Update))
                    {
                        throw new Exception("Niedozwolona próba aktualizacji danych.");
                    }
                }

                int rowNo = 0;

                foreach (var xmlFormattedData in rows)
                {
                    // Numbering starts at 1, so the first row is reported as No 1.
                    rowNo++;

                    // These values are reset for each row, so an entry reports only what this row
                    // reached. For example, if Save throws, ID stays 0 while Identyfikator already
                    // read from the input is still reported.
                    int id = 0;
                    Guid guid = Guid.Empty;

                    Row row = null;

                    string message = "";
                    string xml = string.Empty;

                    UpdateInfoMessageType messageType = UpdateInfoMessageType.Info;

                    string identyfikator = null;

                    try
                    {
                        // A separate session per row lets each row commit on its own, so a failing
                        // row does not undo rows saved before it.
                        using (Session session = Session.Login.CreateSession(false, false))
                        {
                            using (var transaction = session.Logout(true))
                            {
                                // Only string rows are imported. Any other item is committed
                                // without changes and reported as Info with ID 0.
                                if (xmlFormattedData is string s)
                                {
                                    // Binds the definition to this row's session before importing
                                    // through it.
                                    schemaDefinition =
                                        session[schemaDefinition] as DefXmlNagIntegrator;
                                    var bytes = Encoding.UTF8.GetBytes(s);
                                    var calc = schemaDefinition.GetPropertyCalculator(
                                        schemaDefinition.DefXmlElemRoot);
                                    // The schema parameter and the external system are passed to
                                    // the definition's property calculator under EXTERNAL_PARAM_
                                    // keys, and nothing is added when no calculator is returned.
                                    if (!string.IsNullOrEmpty(pars.SchemaParam))
                                    {
                                        calc?.AddToDict("EXTERNAL_PARAM_Integrator", pars.SchemaParam);
                                    }

                                    if (!string.IsNullOrWhiteSpace(pars.ExternalSystem))
                                    {
                                        calc?.AddToDict("EXTERNAL_PARAM_ExternalSystem", pars.ExternalSystem);
                                    }

                                    row = schemaDefinition.ProcessImport(new ImportExportInfo()
                                        { ReadFile = false, Xml = bytes, AddInfo = false });

                                    using (MemoryStream ms = new MemoryStream(bytes))
                                    {
                                        XmlDocument doc = new XmlDocument();
                                        doc.Load(ms);
                                        // Reparses the same bytes to read Identyfikator from a
                                        // direct child of the root. For example,
                                        // <Root><Identyfikator>X</Identyfikator></Root> gives X.
                                        identyfikator = doc.SelectSingleNode("*/Identyfikator")?.InnerText;
                                    }
                                }

                                transaction.CommitUI();
                            }
                            session.Save();
                        }

                        // ID and Guid are filled only after the row has been saved, and Guid only
                        // for a GuidedRow.
                        if (row != null)
                        {
                            id = row.ID;

                            if (row is GuidedRow)
                            {
                                guid = (row as GuidedRow).Guid;
                            }

                            // The export runs in the outer Session, reading the saved row back by
                            // its ID from the table named in TableName.
                            if (!string.IsNullOrWhiteSpace(pars.ResultSchemaName))
                            {
                                var schemaResultDefinition =
                                    CoreModule.GetInstance(Session).DefsXmlNag.WgSelektor[
                                            SelektorDefXml.Integracja]
                                        .Cast<DefXmlNagIntegrator>()
                                        .FirstOrDefault(n =>
                                            n.Nazwa == pars.ResultSchemaName && n.TableName == pars.TableName &&
                                            !n.Blokada);

                                if (schemaResultDefinition == null)
                                {
                                    throw new Exception(CoreTools.TranslateFormat(
                                        "Brak aktywnej definicji schematu pobierania wyniku o nazwie '{0}' dla tabeli '{1}.",
                                        pars.ResultSchemaName, pars.TableName));
                                }

                                // Takes the result definition's KodowanieZnakow as the encoding,
                                // and an unknown name throws and turns this row into an Error
                                // entry.
                                encoding = Encoding.GetEncoding(schemaResultDefinition.KodowanieZnakow);
                                var calc = schemaResultDefinition.GetPropertyCalculator(
                                    schemaResultDefinition.DefXmlElemRoot);
                                if (!string.IsNullOrEmpty(pars.SchemaParam))
                                {
                                    calc?.AddToDict("EXTERNAL_PARAM_Integrator", pars.SchemaParam);
                                }

                                if (!string.IsNullOrWhiteSpace(pars.ExternalSystem))
                                {
                                    calc?.AddToDict("EXTERNAL_PARAM_ExternalSystem", pars.ExternalSystem);
                                }

                                Row dataRow = Session.Tables[pars.TableName, true][id];

                                xml = schemaResultDefinition.ProcessExport(new ImportExportInfo()
                                    { SourceRow = dataRow, AddInfo = false });
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        message = e.Message;
                        messageType = UpdateInfoMessageType.Error;
                    }

                    // One entry is added for every input row, whether it succeeded or failed, and
                    // Xml stays empty unless the result export ran.
                    result.AddUpdatInfo(new UpdateInfo()
                    {
                        No = rowNo,
                        ID = id,
                        Guid = guid.ToString(),
                        Metadata = new Metadata() {Identyfikator = identyfikator},
                        Message = message,
                        MessageType = messageType,
                        Xml = (CData)xml
                    });
                }
            }

            return result;
        }
    }
}
