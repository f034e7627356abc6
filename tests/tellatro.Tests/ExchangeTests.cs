using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Servers;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.Towary;
using tellatro.Integrator.Exchange;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The "Pobieranie danych z systemów zewnętrznych" dialog against the remote stand-in.</summary>
    public class ExchangeTests : IDisposable
    {
        /// <summary>
        /// Systems given any password other than "tajne" fail to log in to this remote.
        /// </summary>
        private readonly MethodInvokerServer remote = new MethodInvokerServer("Centrala", "Administrator", "tajne");
        private readonly Session session = new Login().CreateSession(false, false);
        private readonly IntegratorMenuToolsWorker worker;

        public ExchangeTests()
        {
            // The import definition that each system's UpdateSchema refers to by its name
            // "Import".
            CoreModule.GetInstance(session).DefsXmlNag.AddRow(new DefXmlNagIntegrator { Nazwa = "Import", TableName = "Towary", Xslt = IntegratorTests.Import });
            worker = new IntegratorMenuToolsWorker(session);
        }

        public void Dispose() => remote.Dispose();

        private SystemZewn AddSystem(string symbol, string password, string downloadSchema = "Towary_Eksport")
        {
            var system = session.AddRow(new SystemZewn { Symbol = symbol, Typ = TypSystemuZewn.Integracja });
            system.Config.Adres = remote.Url;
            system.Config.Baza = "Centrala";
            system.Config.Login = "Administrator";
            system.Config.Haslo = password;
            // A key unique to each system; AddRemoteRow tags remote tasks with it, which ties
            // those tasks to this system.
            system.Config.KluczApi = system.Guid.ToString();
            // A page of two rows, so the three rows of the first test come in two pages (2 + 1).
            system.Config.RowCount = 2;
            // The remote rows are read with DownloadSchema, written locally with UpdateSchema, and
            // the remote tasks are then updated with AfterSyncSchema.
            var impDef = session.AddRow(new SysZewnImpDef
            {
                Tabela = "Towary", Akcja = "Add", DownloadSchema = downloadSchema, UpdateSchema = "Import", AfterSyncSchema = "Zadania_Wykonane"
            });
            // Links the definition to the system; the dialog lists only systems that have such an
            // element.
            session.AddRow(new ElemSysZewn { SystemZewn = system, Element = impDef });
            return system;
        }

        private void AddRemoteRow(SystemZewn system, string kod)
        {
            var guid = Guid.NewGuid().ToString();
            // The new guid is used both as the row's Identyfikator and as the task's record.
            remote.AddRow("Towary", new XElement("Produkt", new XElement("Identyfikator", guid), new XElement("Kod", kod), new XElement("Nazwa", "Towar " + kod)));
            remote.AddTask("Towary", "Add", system.Config.KluczApi, guid);
        }

        private object Commit(params SystemZewn[] systems)
        {
            worker.SystemyZewn = systems;
            // The result is returned so that the test with several errors can check that it is
            // null.
            return ((ICommittable)worker).OnCommitting(new Context(session));
        }

        [Fact]
        public void Commit_ImportsRemoteRowsPageByPageAndMarksRemoteTasksDone()
        {
            var system = AddSystem("CENTRALA", "tajne");
            foreach (var kod in new[] { "A", "B", "C" }) AddRemoteRow(system, kod);

            Commit(system);

            var towary = session.Tables["Towary"].OfType<Towar>().ToList();
            var tasks = remote.Rows("ZadaniaZewnSynch");
            Assert.Equal(new[] { "A", "B", "C" }, towary.Select(t => t.Kod));
            Assert.All(tasks, t => Assert.True((bool)t.Element("Wykonane")));
            // Each remote task's ZapisZewn must equal the guid of the local product made from it,
            // in the same order.
            Assert.Equal(towary.Select(t => t.Guid.ToString()), tasks.Select(t => (string)t.Element("ZapisZewn")));
        }

        [Fact]
        public void Commit_RethrowsOneErrorAsFatalException()
        {
            var system = AddSystem("CENTRALA", "zle");
            AddRemoteRow(system, "A");

            // A wrong password gives one error, which comes out as FatalException with the
            // remote's message and leaves no goods behind.
            var error = Assert.Throws<FatalException>(() => Commit(system));

            Assert.Contains("Nieprawidłowa nazwa operatora lub hasło.", error.Message);
            Assert.Empty(session.Tables["Towary"]);
        }

        [Fact]
        public void Commit_TracesSeveralErrors()
        {
            // A null download schema gives an error before any call; together with the wrong
            // password of the second system this makes two errors.
            var noSchema = AddSystem("BEZSCHEMATU", "tajne", downloadSchema: null);
            var wrongPassword = AddSystem("ZLEHASLO", "zle");
            var trace = new StringWriter();
            var listener = new TextWriterTraceListener(trace);
            // Trace.Listeners is shared by the whole process, so the listener is removed in
            // finally even when the commit throws.
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Null(Commit(noSchema, wrongPassword));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // Flush pushes the buffered text into the StringWriter before it is read.
            listener.Flush();
            // Each error is traced with its system's symbol; a missing schema is prefixed with
            // "[GET]", and a failed call with the table and the action.
            Assert.Contains("[GET] BEZSCHEMATU: Brak aktywnej definicji schematu", trace.ToString());
            Assert.Contains("ZLEHASLO: Towary Add: Nieprawidłowa nazwa operatora lub hasło.", trace.ToString());
        }

        [Fact]
        public void Dialog_ListsIntegrationSystemsWithElementsAndRequiresOne()
        {
            var system = AddSystem("CENTRALA", "tajne");
            session.AddRow(new SystemZewn { Symbol = "PUSTY", Typ = TypSystemuZewn.Integracja });
            session.AddRow(new SystemZewn { Symbol = "SKLEP", Typ = TypSystemuZewn.ESklep });
            // Single also asserts that the dialog registered exactly one verifier in the session.
            var verifier = session.Verifiers.Single();

            var choices = (LookupInfo.TableItem)worker.GetListSystemyZewn();
            // Check reads the current selection, so this result is taken before a system is
            // chosen.
            bool withNone = verifier.Check();
            worker.SystemyZewn = new[] { system };

            // Only CENTRALA is offered: PUSTY has no element, and SKLEP is an e-shop.
            Assert.Equal(new Row[] { system }, choices);
            Assert.False(withNone);
            Assert.True(verifier.Check());
        }
    }
}
