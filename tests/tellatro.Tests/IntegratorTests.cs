/*
 * Tests call the integrator's Get and Update through Service.Internal on a Soneta session. The
 * constructor registers two schema definitions on the Towary table. Eksport turns a row into
 * Produkt XML stamped with the action and external system, and Import turns Produkt XML back into
 * a Towar keyed by Kod. The Get and Update helpers fill in the table and schema names, call the
 * service and parse its string reply, and Kody and Last read that reply back. Each test seeds
 * rows, filters, tasks or settings before it makes its call.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Soneta.Business;
using Soneta.Core;
using Soneta.Towary;
using tellatro.Integrator;
using Xunit;
using Service = tellatro.Integrator.Integrator;

namespace tellatro.Tests
{
    /// <summary>The Integrator's Get and Update, behind the licence check of Integrator's constructor.</summary>
    public class IntegratorTests
    {
        /// <summary>
        /// Export transform: any row document's root becomes a Produkt whose Akcja and System
        /// attributes come from EXTERNAL_PARAM_ActionName and EXTERNAL_PARAM_ExternalSystem, with
        /// only Kod and Nazwa copied, so tests can see which parameters reached the transform.
        /// </summary>
        internal const string Export = @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>
  <xsl:param name='EXTERNAL_PARAM_ActionName'/>
  <xsl:param name='EXTERNAL_PARAM_ExternalSystem'/>
  <xsl:template match='/*'><Produkt Akcja='{$EXTERNAL_PARAM_ActionName}' System='{$EXTERNAL_PARAM_ExternalSystem}'><Kod><xsl:value-of select='Kod'/></Kod><Nazwa><xsl:value-of select='Nazwa'/></Nazwa></Produkt></xsl:template>
</xsl:stylesheet>";

        /// <summary>
        /// Import transform: a Produkt becomes a Towar with Key='Kod' as its lookup field, copying
        /// every child except Identyfikator. An element such as Cena is copied through as is and
        /// reaches the row.
        /// </summary>
        internal const string Import = @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>
  <xsl:template match='/Produkt'><Towar Key='Kod'><xsl:copy-of select='*[not(self::Identyfikator)]'/></Towar></xsl:template>
</xsl:stylesheet>";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test works on its own session and
        /// sees only the rows it adds.
        /// </summary>
        private readonly Session session = new Login().CreateSession(false, false);
        private readonly CoreModule core;

        public IntegratorTests()
        {
            core = CoreModule.GetInstance(session);
            // Both definitions exist before any call. Get defaults to Eksport, Update always uses
            // Import, and the blocked-definition test finds Eksport by its Nazwa.
            core.DefsXmlNag.AddRow(new DefXmlNagIntegrator { Nazwa = "Eksport", TableName = "Towary", Xslt = Export });
            core.DefsXmlNag.AddRow(new DefXmlNagIntegrator { Nazwa = "Import", TableName = "Towary", Xslt = Import });
        }

        private Towar AddTowar(string kod) => session.AddRow(new Towar { Kod = kod, Nazwa = "Towar " + kod });

        /// <summary>
        /// Sets TableName and SchemaName only when the caller left them null, passes restricted
        /// through unchanged (the API-key test sets it true), and parses the string the service
        /// returns.
        /// </summary>
        private XmlDocument Get(GetParams pars, bool restricted = false)
        {
            pars.TableName = pars.TableName ?? "Towary";
            pars.SchemaName = pars.SchemaName ?? "Eksport";
            var doc = new XmlDocument();
            // The cast to string means the reply must be a string, or the cast throws before any
            // XML is read.
            doc.LoadXml((string)Service.Internal.Get(pars, session, restricted));
            return doc;
        }

        /// <summary>
        /// Returns the Kod of each exported row in the order of Rows, which the paging and task
        /// tests rely on.
        /// </summary>
        private static string[] Kody(XmlDocument result) =>
            result.SelectNodes("GetResult/Rows/Row/Xml").Cast<XmlNode>().Select(node =>
            {
                var row = new XmlDocument();
                // Each Xml element holds the exported row as text (a CDATA section by default), so
                // it is parsed a second time. With the inline format, InnerText would give only
                // the element text, which is why the raw-format test reads its node path directly.
                row.LoadXml(node.InnerText);
                return row.SelectSingleNode("Produkt/Kod").InnerText;
            }).ToArray();

        /// <summary>
        /// Reads one child of GetResult/LastRow: Id is the ID of the last row returned and is fed
        /// back as LastId, and End is "true" once no rows remain.
        /// </summary>
        private static string Last(XmlDocument result, string name) => result.SelectSingleNode("GetResult/LastRow/" + name).InnerText;

        /// <summary>
        /// Always targets Towary with the Import schema and overwrites whatever the caller set
        /// there. The given row strings become the serialized UpdateParamsData sent as Data.
        /// </summary>
        private XmlDocument Update(UpdateParams pars, bool restricted, params string[] rows)
        {
            var namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from writing the
            // default xsi and xsd namespace declarations into Data.
            namespaces.Add(string.Empty, string.Empty);
            pars.TableName = "Towary";
            pars.SchemaName = "Import";
            pars.Data = Serializer.SerializeObject(new UpdateParamsData(rows.ToList()), Encoding.UTF8, namespaces);
            var doc = new XmlDocument();
            doc.LoadXml((string)Service.Internal.Update(pars, session, restricted));
            return doc;
        }

        [Fact]
        public void Get_ExportsRowsMatchingConditionAndOperatorFilterAsCData()
        {
            // Four rows: the Condition drops B and the operator's DefXmlFiltr drops D, so only A
            // and C remain. This shows that both filters apply together, and End is true because
            // everything fits in one reply.
            AddTowar("A");
            AddTowar("B");
            AddTowar("C");
            AddTowar("D");
            core.DefXmlFiltry.AddRow(new DefXmlFiltr { Nazwa = "Towary", Operator = session.Login.Operator, Filtr = "Kod != 'D'" });

            var result = Get(new GetParams { Search = 1, Condition = "Kod != 'B'", ActionName = "Add" });

            Assert.Equal(new[] { "A", "C" }, Kody(result));
            // In the default format each row's first child under Xml is a CDATA section, not
            // inline XML.
            Assert.IsType<XmlCDataSection>(result.SelectSingleNode("GetResult/Rows/Row/Xml").FirstChild);
            Assert.Contains("Akcja=\"Add\"", result.SelectSingleNode("GetResult/Rows/Row/Xml").InnerText);
            Assert.Equal("true", Last(result, "End"));
        }

        [Fact]
        public void Get_PagesByRowCountAndLastIdUntilEnd()
        {
            AddTowar("A");
            var b = AddTowar("B");
            AddTowar("C");

            // Three rows read two at a time. The first page gives A and B, with LastRow/Id equal
            // to B's ID and End false. Passing that ID as LastId gives only C, with End true.
            var first = Get(new GetParams { RowCount = 2 });
            var second = Get(new GetParams { RowCount = 2, LastId = int.Parse(Last(first, "Id")) });

            Assert.Equal(new[] { "A", "B" }, Kody(first));
            Assert.Equal(b.ID.ToString(), Last(first, "Id"));
            Assert.Equal("false", Last(first, "End"));
            Assert.Equal(new[] { "C" }, Kody(second));
            Assert.Equal("true", Last(second, "End"));
        }

        [Fact]
        public void Get_RawXmlFormatWritesRowsInline()
        {
            AddTowar("A");

            // ResultDataFormat.Xml writes the Produkt element as children of Xml, so Produkt/Kod
            // is reachable by path without a second parse.
            var result = Get(new GetParams { ResultDataFormat = (int)ResultDataFormat.Xml });

            Assert.Equal("A", result.SelectSingleNode("GetResult/Rows/Row/Xml/Produkt/Kod").InnerText);
        }

        [Fact]
        public void Get_ChangesSinceDateAndId()
        {
            var a = AddTowar("A");
            AddTowar("B");
            // The pauses keep the since timestamp after the inserts of A and B and before A's
            // Nazwa change, so only A counts as changed since then.
            Thread.Sleep(20);
            var since = DateTime.Now;
            Thread.Sleep(20);
            a.Nazwa = "Zmieniony";

            var changes = Get(new GetParams { Search = 2, LastDate = since });
            var byDate = Get(new GetParams { Search = 0, LastDate = since });
            // LastId set to A's ID, the last ID of the changes call, combines with LastDate and
            // leaves nothing, so the ID bound applies on top of the date.
            var after = Get(new GetParams { Search = 2, LastDate = since, LastId = int.Parse(Last(changes, "Id")) });

            Assert.Equal(new[] { "A" }, Kody(changes));
            Assert.Equal(new[] { "A" }, Kody(byDate));
            Assert.Empty(Kody(after));
        }

        [Fact]
        public void Get_TasksOfOneSystemAndAction()
        {
            var shop = session.AddRow(new SystemZewn { Symbol = "SKLEP" });
            var other = session.AddRow(new SystemZewn { Symbol = "INNY" });
            var a = AddTowar("A");
            var b = AddTowar("B");
            AddTowar("C");
            // Four tasks: SKLEP has Add for B, then Add for A, then Delete for A, and INNY has Add
            // for A.
            core.ZadaniaZewnSynch.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = b.Guid, ZapisTabela = "Towary", Akcja = "Add" });
            core.ZadaniaZewnSynch.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = a.Guid, ZapisTabela = "Towary", Akcja = "Add" });
            core.ZadaniaZewnSynch.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = a.Guid, ZapisTabela = "Towary", Akcja = "Delete" });
            core.ZadaniaZewnSynch.AddRow(new ZadanieZewnSynch { SystemZewn = other, Zapis = a.Guid, ZapisTabela = "Towary", Akcja = "Add" });

            // ExternalSystem is accepted both as the system's Guid text and as its Symbol. Add
            // returns B before A, the order the tasks were added rather than the rows, and INNY's
            // task never appears.
            var byGuid = Get(new GetParams { Search = 3, ExternalSystem = shop.Guid.ToString(), ActionName = "Add" });
            var bySymbol = Get(new GetParams { Search = 3, ExternalSystem = "SKLEP", ActionName = "Delete" });

            Assert.Equal(new[] { "B", "A" }, Kody(byGuid));
            Assert.Equal(new[] { "A" }, Kody(bySymbol));
        }

        [Fact]
        public void Update_CreatesAndChangesRowsReportingIdsGuidsAndErrors()
        {
            var a = AddTowar("A");

            // Row one has Kod A, so the Kod key updates the existing Towar's Nazwa. Row two has an
            // unused Kod and creates D. Row three carries Cena and comes back with ID 0,
            // MessageType Error and a message naming Cena.
            var result = Update(new UpdateParams { ResultSchemaName = "Eksport", ExternalSystem = "SKLEP" }, false,
                "<Produkt><Identyfikator>1</Identyfikator><Kod>A</Kod><Nazwa>Nowa nazwa</Nazwa></Produkt>",
                "<Produkt><Identyfikator>2</Identyfikator><Kod>D</Kod><Nazwa>Nowy</Nazwa></Produkt>",
                "<Produkt><Kod>E</Kod><Cena>1</Cena></Produkt>");

            var rows = result.SelectNodes("UpdateResult/Rows/Row").Cast<XmlNode>().ToArray();
            var d = session.Tables["Towary"].OfType<Towar>().Single(t => t.Kod == "D");
            Assert.Equal("Nowa nazwa", a.Nazwa);
            // Results follow the input order. A created row reports its new ID and Guid, its input
            // Identyfikator returns under Metadata, and Xml holds the row exported again through
            // ResultSchemaName with System set to ExternalSystem.
            Assert.Equal(new[] { a.ID.ToString(), d.ID.ToString(), "0" }, rows.Select(r => r["ID"].InnerText));
            Assert.Equal(d.Guid.ToString(), rows[1]["Guid"].InnerText);
            Assert.Equal("2", rows[1].SelectSingleNode("Metadata/Identyfikator").InnerText);
            Assert.Contains("System=\"SKLEP\"", rows[1]["Xml"].InnerText);
            Assert.Contains("<Kod>D</Kod>", rows[1]["Xml"].InnerText);
            Assert.Equal(new[] { "Info", "Info", "Error" }, rows.Select(r => r["MessageType"].InnerText));
            Assert.Contains("Cena", rows[2]["Message"].InnerText);
        }

        [Fact]
        public void ApiKeyRestrictionsRefuseUnsharedSystemsAndUpdatesWithoutRights()
        {
            AddTowar("A");
            var closed = session.AddRow(new SystemZewn { Symbol = "ZAMKNIETY" });
            var open = session.AddRow(new SystemZewn { Symbol = "OTWARTY" });
            // Only OTWARTY is marked for sharing and linked to every definition with Get set to
            // RowOnly and Update set to false. ZAMKNIETY has neither setting.
            open.Config.Udostepnianie = true;
            foreach (var def in core.DefsXmlNag.OfType<DefXmlNag>())
                core.SysZewnDefXmls.AddRow(new SystemZewnDefXmlNag { SystemZewn = open, DefXml = def, Get = GetRestriction.RowOnly, Update = false });

            // With restricted true, Get for the unshared system throws and Get for the shared one
            // returns the row. Update throws because that system's links deny updates.
            var refused = Assert.Throws<Exception>(() => Get(new GetParams { ExternalSystem = closed.Guid.ToString() }, true));
            var allowed = Get(new GetParams { ExternalSystem = open.Guid.ToString() }, true);
            var update = Assert.Throws<Exception>(() => Update(new UpdateParams { ExternalSystem = open.Guid.ToString() }, true,
                "<Produkt><Kod>A</Kod></Produkt>"));

            Assert.Equal("Niedozwolona próba pobrania danych.", refused.Message);
            Assert.Equal(new[] { "A" }, Kody(allowed));
            Assert.Equal("Niedozwolona próba aktualizacji danych.", update.Message);
        }

        [Fact]
        public void Get_RefusesMissingOrBlockedDefinition()
        {
            // A blocked Eksport definition counts as not active, so Get throws the message that
            // names the schema.
            core.DefsXmlNag.OfType<DefXmlNagIntegrator>().First(d => d.Nazwa == "Eksport").Blokada = true;

            var blocked = Assert.Throws<Exception>(() => Get(new GetParams()));

            Assert.StartsWith("Brak aktywnej definicji schematu o nazwie 'Eksport'", blocked.Message);
        }

        [Fact]
        public void Get_WritesLogWhenZapisujLogiIsSet()
        {
            // A fresh folder under the temp path keeps this test's log file apart from any other
            // run.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var settings = core.Config.IntegratorSettings;
            settings.ZapisujLogi = true;
            settings.ŚcieżkaDoPlikuZLogami = folder;
            AddTowar("A");

            Get(new GetParams { ActionName = "Add" });

            // The log file sits at LogFile inside ŚcieżkaDoPlikuZLogami once ZapisujLogi is set.
            // Get's entry carries the GET heading and the exported row.
            var log = File.ReadAllText(Path.Combine(folder, LogFileGenerator.LogFile));
            Assert.Contains("Integrator GET action", log);
            Assert.Contains("<Kod>A</Kod>", log);

            // A folder given from its root with backslashes (a share path starts with two) stays rooted.
            settings.ŚcieżkaDoPlikuZLogami = folder.Replace('/', '\\') + "\\";
            // Update writes to the same LogFile in the same folder, reached this time through the
            // backslash form of the path.
            Update(new UpdateParams(), false, "<Produkt><Kod>A</Kod></Produkt>");
            Assert.Contains("Integrator UPDATE action", File.ReadAllText(Path.Combine(folder, LogFileGenerator.LogFile)));
        }
    }
}
