// Stand-in for the remote host's method-invoker SOAP service (the other instance that part 003's
// "Pobieranie danych z systemów zewnętrznych" dialog pulls data from). It keeps rows and
// synchronisation tasks per table in memory and answers the Integrator's Get and Update as the
// remote host would: Get with GetResult XML (paging by LastId/RowCount, a condition for Search 1,
// the rows of open tasks for Search 3), Update of ZadaniaZewnSynch with UpdateResult XML (marking
// the named tasks done). Wrong credentials get a SOAP fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using tellatro.Integrator;
using tellatro.Integrator.Tellatro365Service;

namespace Servers
{
    public sealed class MethodInvokerServer : IDisposable
    {
        private const string IntegratorService = "tellatro.Integrator.IIntegrator, tellatro.Integrator";
        private const string TasksTable = "ZadaniaZewnSynch";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly string database, @operator, password;
        private readonly Dictionary<string, List<XElement>> tables = new Dictionary<string, List<XElement>>();
        private int lastId;

        public MethodInvokerServer(string database, string @operator, string password, int port = 0)
        {
            this.database = database;
            this.@operator = @operator;
            this.password = password;
            Url = HttpServer.Start(listener, port, "MethodInvoker/", Handle);
        }

        public string Url { get; }

        /// <summary>Stores a row of a table; its Identyfikator element is the Guid that tasks name.</summary>
        public void AddRow(string table, XElement row)
        {
            var stored = new XElement(row);
            lock (tables)
            {
                stored.SetAttributeValue("Id", ++lastId);
                Table(table).Add(stored);
            }
        }

        /// <summary>Stores an open synchronisation task of a row for an external system.</summary>
        public void AddTask(string table, string action, string externalSystem, string row) =>
            AddRow(TasksTable, new XElement("ZadanieSynchronizacji",
                new XElement("Identyfikator", Guid.NewGuid()), new XElement("Tabela", table), new XElement("Zapis", row),
                new XElement("ZapisZewn"), new XElement("Akcja", action), new XElement("SystemZewn", externalSystem),
                new XElement("Wykonane", false)));

        public IReadOnlyList<XElement> Rows(string table) => Table(table);

        private List<XElement> Table(string table)
        {
            lock (tables)
            {
                if (!tables.TryGetValue(table, out var rows)) tables[table] = rows = new List<XElement>();
                return rows;
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var envelope = XDocument.Load(context.Request.InputStream);
            var request = envelope.Descendants().First(e => e.Name.LocalName == "invokerParams");
            string Field(string name) => request.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
            var args = request.Elements().Where(e => e.Name.LocalName == "MethodArgs").Elements()
                .ToDictionary(e => e.Elements().First(k => k.Name.LocalName == "Key").Value,
                              e => e.Elements().First(v => v.Name.LocalName == "Value").Value);

            if (Field("DatabaseHandle") != database || Field("Operator") != @operator || Field("Password") != password)
            {
                HttpServer.Reply(context, 500, "text/xml", new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"),
                        new XElement("faultstring", "Nieprawidłowa nazwa operatora lub hasło."))))).ToString());
                return;
            }

            var result = new InvokeServiceMethodResult();
            try
            {
                if (Field("ServiceName") != IntegratorService) throw new InvalidOperationException("Nieznana usługa " + Field("ServiceName"));
                lock (tables)
                {
                    switch (Field("MethodName"))
                    {
                        case "Get": result.ResultInstance = Get(args); break;
                        case "Update": result.ResultInstance = Update(args); break;
                        default: throw new InvalidOperationException("Nieznana metoda " + Field("MethodName"));
                    }
                }
            }
            catch (Exception e)
            {
                result.IsException = true;
                result.ExceptionMessage = e.Message;
            }

            var body = new StringBuilder();
            using (var writer = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("s", "Envelope", Soap.NamespaceName);
                writer.WriteStartElement("s", "Body", Soap.NamespaceName);
                writer.WriteStartElement("InvokeServiceMethodResponse", MethodInvokerServiceClient.Namespace);
                new DataContractSerializer(typeof(InvokeServiceMethodResult), "InvokeServiceMethodResult", MethodInvokerServiceClient.Namespace)
                    .WriteObject(writer, result);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            HttpServer.Reply(context, 200, "text/xml; charset=utf-8", body.ToString());
        }

        /// <summary>Search 3: rows named by the open tasks of the table, action and system, paged by task
        /// id; otherwise the table's rows that meet the condition, paged by row id.</summary>
        private string Get(Dictionary<string, string> args)
        {
            string Arg(string name) => args.TryGetValue(name, out var value) ? value : null;
            string table = Arg("TableName");
            if (string.IsNullOrEmpty(Arg("SchemaName")))
                throw new InvalidOperationException($"Brak aktywnej definicji schematu o nazwie '' dla tabeli '{table}'.");
            int after = int.Parse(Arg("LastId") ?? "0"), count = int.Parse(Arg("RowCount") ?? "100");

            IEnumerable<(XElement Page, XElement Row)> found;
            if (Arg("Search") == "3")
                found = Rows(TasksTable).Where(t => (string)t.Element("Tabela") == table && (string)t.Element("Akcja") == Arg("ActionName")
                                                    && (string)t.Element("SystemZewn") == Arg("ExternalSystem") && !(bool)t.Element("Wykonane"))
                    .Select(t => (t, Rows(table).FirstOrDefault(r => (string)r.Element("Identyfikator") == (string)t.Element("Zapis"))))
                    .Where(p => p.Item2 != null);
            else
                found = Rows(table).Where(r => Matches(r, Arg("Condition"))).Select(r => (r, r));

            var rest = found.Where(p => (int)p.Page.Attribute("Id") > after).ToList();
            var page = rest.Take(count).ToList();
            var rows = page.Select(p => "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Environment.NewLine
                                        + new XElement(p.Row.Name, p.Row.Elements())).ToList();
            var result = new GetResult(rows)
            {
                LastRow = new LastInfo { Id = page.Count > 0 ? (int)page.Last().Page.Attribute("Id") : after, End = rest.Count <= count }
            };
            return Serialize(result);
        }

        /// <summary>A condition of the form Field = 'value' && Other.Field = 'value'; a dotted field is
        /// read from the element of its first part.</summary>
        private static bool Matches(XElement row, string condition) =>
            string.IsNullOrEmpty(condition) || Regex.Matches(condition, @"([\w.]+)\s*=\s*'([^']*)'").Cast<Match>()
                .All(m => (string)row.Element(m.Groups[1].Value.Split('.')[0]) == m.Groups[2].Value);

        /// <summary>Marks done the open task named by each ZadanieSynchronizacji row.</summary>
        private string Update(Dictionary<string, string> args)
        {
            if (args["TableName"] != TasksTable) throw new InvalidOperationException("Brak definicji schematu dla tabeli " + args["TableName"]);
            var data = (UpdateParamsData)new XmlSerializer(typeof(UpdateParamsData)).Deserialize(new StringReader(args["Data"]));
            var result = new UpdateResult();
            int no = 0;
            foreach (string xml in data.Rows)
            {
                var done = XElement.Parse(xml);
                var task = Rows(TasksTable).FirstOrDefault(t => !(bool)t.Element("Wykonane")
                    && new[] { "Tabela", "Zapis", "Akcja", "SystemZewn" }.All(n => (string)t.Element(n) == (string)done.Element(n)));
                if (task != null)
                {
                    task.SetElementValue("Wykonane", true);
                    task.SetElementValue("ZapisZewn", (string)done.Element("ZapisZewn"));
                }
                result.AddUpdatInfo(new UpdateInfo
                {
                    No = ++no,
                    ID = task == null ? 0 : (int)task.Attribute("Id"),
                    Guid = task == null ? Guid.Empty.ToString() : (string)task.Element("Identyfikator"),
                    Message = task == null ? "Nie znaleziono zadania." : "",
                    MessageType = task == null ? UpdateInfoMessageType.Error : UpdateInfoMessageType.Info,
                    Xml = ""
                });
            }
            return Serialize(result);
        }

        private static string Serialize<T>(T value)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            return Serializer.SerializeObject(value, Encoding.UTF8, namespaces);
        }

        public void Dispose() => listener.Close();
    }
}
