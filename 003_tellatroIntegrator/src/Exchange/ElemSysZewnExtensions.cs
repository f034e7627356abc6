/*
 * Pulls data from a remote integrator service page by page, imports each page into the local
 * database, and reports the import results back to the remote side. GetFromDefault creates the
 * service client and passes it to GetFrom, whose local functions share impDef, rmtService and
 * rowCount. Each loop pass calls the remote Get with the last seen id, reshapes the reply and runs
 * Integrator.Internal.Update locally, then wraps each selected result row into a
 * ZadanieSynchronizacji document and sends the batch to the remote Update for the ZadaniaZewnSynch
 * table. Error rows from either update come back as a list of exceptions, while failed remote
 * calls and service faults raise FatalException. The loop ends when a local update throws or the
 * Get reply's LastRow carries End=true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using tellatro.Integrator.Tellatro365Service;
using Soneta.Core;
using Soneta.Core.Config;

namespace tellatro.Integrator.Exchange
{
  [Soneta.Langs.TranslateIgnore()]
  public static class ElemSysZewnExtensions
  {
    /// <summary>
    /// Builds the client from the element's SystemZewn and runs GetFrom with the default page size
    /// of 100 rows.
    /// </summary>
    public static IList<Exception> GetFromDefault(this ElemSysZewn elemSysZewn)
    {
      MethodInvokerServiceClient rmtService = SystemZewnExtensions.CreateService(elemSysZewn.SystemZewn);

      return elemSysZewn.GetFrom(rmtService);
    }

    internal static IList<Exception> GetFrom(this
      ElemSysZewn elemSysZewn, MethodInvokerServiceClient rmtService, int rowCount = 100)
    {
      // The element must be a SysZewnImpDef, because its table, schema names and Akcja feed every
      // call below; any other type fails here with InvalidCastException.
      var impDef = (SysZewnImpDef)elemSysZewn.Element;

      List<Exception> exceptions = new List<Exception>();

      try
      {
        // Paging cursor: the first Get is sent with LastId 0, and each later one with the Id from
        // the previous reply's LastRow, so with rowCount 100 a reply whose LastRow is Id=100,
        // End=false leads to a second call with LastId 100.
        var lastId = 0;
        var eot = false;
        do
        {
          XmlDocument get = GetWsdlDocument(lastId);

          XmlDocument lcl;

          // The local import runs first, and its output lcl is the input for the remote
          // notification, so the remote step is skipped when the local one ended the run.
          exceptions.AddRange(exchange(Get2Lcl, UpdateLocal, get, ref eot, out lcl));

          if (!eot)
          {
            XmlDocument rmt;
            exceptions.AddRange(exchange(Lcl2Rmt, UpdateRemote, lcl, ref eot, out rmt));
          }

          // Short-circuit: once eot is already true, isLastChunk is not called and lastId keeps
          // its old value, which no longer matters because the loop exits.
          eot = eot || isLastChunk(get, out lastId);
        } while (!eot);
      }
      catch (FaultException e)
      {
        // A service fault becomes a FatalException naming the system and element, and the per-row
        // exceptions gathered so far are not returned.
        throw new FatalException($"{elemSysZewn.SystemZewn}: {elemSysZewn}: {e.Message}", e);
      }

      return exceptions;

      #region Get

      // Local update step for the exchange function: the page is imported into the element's
      // session under the definition's UpdateSchema and tagged with the system's Symbol, and the
      // reply is parsed as XML.
      List<Exception> UpdateLocal(
        XmlNode get, ref bool eot, out XmlDocument lcl)
      {
        List<Exception> exceptions = new List<Exception>();
        lcl = null;
        try
        {
          UpdateParams updateParams = new UpdateParams()
          {
            TableName = impDef.Tabela,
            SchemaName = impDef.UpdateSchema,
            Data = get.InnerXml,
            ExternalSystem = elemSysZewn.SystemZewn.Symbol
          };
          lcl = Integrator.Internal.Update(updateParams, elemSysZewn.Session, false).AsXmlDocument();
        }
        catch (Exception e)
        {
          exceptions.Add(e);
          // Any local failure is recorded and ends the whole run, leaving lcl null so no remote
          // step follows.
          eot = true;
        }
        return exceptions;
      }

      #endregion

      #region Lcl

      // Produces UpdateParamsData/Rows/Row/Xml with each payload in a CDATA section, the same
      // layout UpdateParamsData.WriteXml writes.
      XmlDocument Lcl2Rmt(XmlNode lcl)
      {
        XmlDocument result =
          new XmlDocument();

        XmlElement rowsElement = result.CreateElement("Rows");

        // Only result rows matched by this XPath filter on Guid and ID get a synchronization
        // record, and every other row is dropped.
        foreach (XmlNode resultRowNode in lcl.SelectNodes(
          "UpdateResult/Rows/Row[./Guid!='00000000-0000-0000-0000-000000000000' or ./ID!=0]"))
        {
          XmlElement rowElement = result.CreateElement("Row");
          XmlElement xmlElement = result.CreateElement("Xml");
          XmlCDataSection xmlCDataSection = result.CreateCDataSection(
            constructZadanieSynchronizacji(resultRowNode).InnerXml);
          xmlElement.AppendChild(xmlCDataSection);
          rowElement.AppendChild(xmlElement);
          rowsElement.AppendChild(rowElement);
        }

        XmlElement updateParamsDataElement = result.CreateElement("UpdateParamsData");
        updateParamsDataElement.AppendChild(rowsElement);

        result.AppendChild(updateParamsDataElement);

        return result;
      }

      // Builds one synchronization record with an XML declaration followed by the
      // ZadanieSynchronizacji root, and the caller embeds its InnerXml, declaration included.
      XmlDocument constructZadanieSynchronizacji(XmlNode resultRowNode)
      {
        XmlDocument result = new XmlDocument();
        XmlElement zadanieSynchronizacji = result.CreateElement("ZadanieSynchronizacji");

        var metadataNode = resultRowNode["Metadata"];

        // The values are delegates, evaluated only when each element is written, and a missing
        // Metadata or Identyfikator node gives a null text instead of an exception.
        Dictionary<string, Func<string>> elements = new()
        {
          { "Tabela", () => impDef.Tabela },
          { "Zapis", () => metadataNode?["Identyfikator"]?.InnerText },
          { "ZapisZewn", () => GuidOrEmpty(resultRowNode["Guid"]?.InnerText) },
          { "Akcja", () => impDef.Akcja },
          { "SystemZewn", () => elemSysZewn.SystemZewn.Config.KluczApi }
        };
        foreach (KeyValuePair<string, Func<string>> element in elements)
        {
          XmlElement elem = result.CreateElement(element.Key);
          elem.InnerText = element.Value();
          zadanieSynchronizacji.AppendChild(elem);
        }

        XmlProcessingInstruction xmlProcessingInstruction =
          result.CreateProcessingInstruction("xml", @"version=""1.0"" encoding=""utf-8""");
        result.AppendChild(xmlProcessingInstruction);
        result.AppendChild(zadanieSynchronizacji);


        return result;
      }

      // Sends the records to the remote Update on ZadaniaZewnSynch using the AfterSyncSchema. It
      // never sets eot and returns an empty list, so remote error rows are reported only by
      // exchange's scan of rmt, and a failed call throws.
      List<Exception> UpdateRemote(
        XmlNode lcl, ref bool eot, out XmlDocument rmt)
      {
        List<Exception> exceptions = new List<Exception>();
        ServiceMethodInvokerParams invokeParams = rmtInvokeParams("Update");
        invokeParams.MethodArgs["TableName"] = "ZadaniaZewnSynch";
        invokeParams.MethodArgs["SchemaName"] = impDef.AfterSyncSchema;
        invokeParams.MethodArgs["Data"] = lcl.InnerXml;
        InvokeServiceMethodResult invokeServiceMethodResult = rmtService.InvokeServiceMethod(invokeParams);
        if (invokeServiceMethodResult.IsException)
        {
          throw new FatalException($"[NOTIFY] {elemSysZewn.SystemZewn}: {invokeServiceMethodResult.ExceptionMessage}");
        }

        rmt = invokeServiceMethodResult.ResultInstance.AsXmlDocument();
        return exceptions;
      }

      #endregion

      #region Services

      // Runs one step: transform the input, apply the update, and if the run was not ended, turn
      // every Error row of the update's result into an exception.
      IList<Exception> exchange(
        Func<XmlDocument, XmlDocument> transform,
        UpdateMethod tryUpdate,
        XmlDocument @in, ref bool eot, out XmlDocument @out)
      {
        var exceptions = tryUpdate(transform(@in), ref eot, out @out);
        if (!eot)
        {
          exceptions.AddRange(UpdateResultOk(@out));
        }

        return exceptions;

        IList<Exception> UpdateResultOk(XmlNode xml)
        {
          // Each message is prefixed with the update method's name, the system and the definition,
          // so local and remote errors can be told apart.
          return (from XmlNode x in xml.SelectNodes("UpdateResult/Rows/Row[./MessageType='Error']")
            select x["Message"]?.InnerText
            into m
            select new Exception(
              $"[{tryUpdate.Method.Name}]: {elemSysZewn.SystemZewn}: {impDef}: {m}")).ToList();
        }
      }

      // Calls the remote Get for one page of up to rowCount rows after lastId. An exception reply
      // throws FatalException tagged [GET].
      XmlDocument GetWsdlDocument(int lastId)
      {
        ServiceMethodInvokerParams invokeParams = rmtInvokeParams("Get");
        invokeParams.MethodArgs["SchemaName"] = impDef.DownloadSchema;
        invokeParams.MethodArgs["LastId"] = lastId;
        invokeParams.MethodArgs["Search"] = 3;
        invokeParams.MethodArgs["RowCount"] = rowCount;
        // TableName comes from impDef.Tabela. For the ZadaniaZewnSynch table, the search switches
        // to IntegratorSearch.Condition and filters by this element's Akcja and the system's
        // KluczApi.
        if ("ZadaniaZewnSynch".Equals(invokeParams.MethodArgs["TableName"]))
        {
          invokeParams.MethodArgs["Search"] = IntegratorSearch.Condition;
          invokeParams.MethodArgs["Condition"] = "Akcja = '" + impDef.Akcja +
                                                 "' && SystemZewn.Guid = '" +
                                                 elemSysZewn.SystemZewn.Config.KluczApi + "'";
        }

        InvokeServiceMethodResult invokeServiceMethodResult = rmtService.InvokeServiceMethod(invokeParams);
        if (invokeServiceMethodResult.IsException)
        {
          throw new FatalException(
            $"[GET] {elemSysZewn.SystemZewn}: {invokeServiceMethodResult.ExceptionMessage}");
        }

        return invokeServiceMethodResult.ResultInstance.AsXmlDocument();
      }

      #endregion

      #region HelperMethods

      // Moves the children of the Get reply's root under a new UpdateParamsData root and removes
      // the LastRow paging marker, so only data rows reach the local update.
      XmlDocument Get2Lcl(XmlDocument get)
      {
        XmlDocument xmlDoc = new();
        XmlElement updateParamsDataElement = xmlDoc.CreateElement("UpdateParamsData");
        updateParamsDataElement.InnerXml = get.DocumentElement!.InnerXml;
        xmlDoc.AppendChild(updateParamsDataElement);
        var lastRowNode = xmlDoc.SelectSingleNode("UpdateParamsData/LastRow");
        var documentElement = xmlDoc.DocumentElement;
        if (documentElement == null) return xmlDoc;

        documentElement.RemoveChild(lastRowNode);
        return xmlDoc;
      }

      // Common request: the database, login and password come from the system's Config, and
      // TableName, ActionName and ExternalSystem are preset, with callers adding their
      // method-specific arguments.
      ServiceMethodInvokerParams rmtInvokeParams(string methodName)
      {
        SystemZewnSettingsKomunikacja komunikacja = elemSysZewn.SystemZewn.Config;
        return new ServiceMethodInvokerParams()
        {
          DatabaseHandle = komunikacja.Baza,
          Operator = komunikacja.Login,
          Password = komunikacja.Haslo,
          ServiceName = "tellatro.Integrator.IIntegrator, tellatro.Integrator",
          MethodName = methodName,
          MethodArgs = new Dictionary<string, object>()
          {
            { "TableName", impDef.Tabela },
            { "ActionName", impDef.Akcja },
            { "ExternalSystem", elemSysZewn.SystemZewn.Config.KluczApi }
          }
        };
      }

      #endregion
    }

    /// <summary>
    /// Shared signature of UpdateLocal and UpdateRemote, so exchange can run either one. The ref
    /// eot parameter lets an update stop the paging loop.
    /// </summary>
    private delegate List<Exception> UpdateMethod(XmlDocument @in, ref bool eot, out XmlDocument @out);

    /// <summary>
    /// Parses the object's ToString text as XML, so a reply that is not well-formed XML throws
    /// XmlException.
    /// </summary>
    private static XmlDocument AsXmlDocument(this object @object)
    {
      XmlDocument xmlDocument = new XmlDocument();
      xmlDocument.LoadXml(@object.ToString());
      return xmlDocument;
    }

    /// <summary>
    /// Returns the parsed Guid as text, or string.Empty when the text is null, does not parse or is
    /// Guid.Empty.
    /// </summary>
    internal static string GuidOrEmpty(string innerText)
    {
      Guid res;
      return Guid.TryParse(innerText, out res) && res != Guid.Empty ? $"{res}" : string.Empty;
    }

    /// <summary>
    /// Reads the paging marker GetResult/LastRow: Id becomes the next cursor and End decides
    /// whether this was the last page.
    /// </summary>
    internal static bool isLastChunk(XmlNode get, out int lastId)
    {
      XmlNode resultNode = get.SelectSingleNode("GetResult/LastRow");
      var idstring = resultNode["Id"]?.InnerText;
      var endstring = resultNode["End"]?.InnerText;
      // A missing Id yields int.MaxValue, and a missing End counts as false, so the loop then asks
      // once more from that cursor.
      lastId = int.Parse(idstring ?? int.MaxValue.ToString());

      return bool.Parse(endstring ?? "false");
    }
  }
}
