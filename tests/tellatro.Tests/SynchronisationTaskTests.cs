/*
 * Checks that edits saved in the ERP queue synchronisation tasks (ZadanieZewnSynch rows) only for
 * the e-shops whose configuration, links and blocking allow them, and checks the dialog that
 * queues tasks by hand. The constructor starts the host, creates the shops and products in one
 * session and saves them, then opens the `user` session in which every test works. Each change
 * goes through Edit, which commits a transaction and saves, and the task rows queued there are
 * read back by Tasks. The assembly attribute makes xUnit run the test classes one at a time.
 */
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Magazyny;
using Soneta.Towary;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Workers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tellatro.Tests
{
    /// <summary>Synchronisation tasks queued from changes in the ERP by the e-shop add-on's initializer,
    /// its trade-document handler and its dialog, as the host calls them.</summary>
    public class SynchronisationTaskTests
    {
        /// <summary>
        /// Every CreateSession call on this login opens a separate session, so rows saved in one
        /// are read again by Guid in another.
        /// </summary>
        private readonly Login login = new Login();
        private readonly Session user;
        /// <summary>
        /// Only the Guids are kept, because the rows added during setup belong to the setup
        /// session; Towar(guid) looks them up again in `user`.
        /// </summary>
        private readonly Guid kubek, talerz;

        /// <summary>Shops: ON takes every kind of task, ON2 too but nothing is linked to it, OFF takes none,
        /// STARY takes all but is blocked. KUBEK is linked to ON, OFF and STARY; TALERZ to none.</summary>
        public SynchronisationTaskTests()
        {
            TestHost.Start();
            var session = login.CreateSession();
            // With `flags`, all six task kinds are switched on or off together. The product
            // condition leaves a product named Ukryty outside the shop, which the delete test
            // uses.
            SystemZewnESklep Shop(string symbol, bool flags, bool blokada = false)
            {
                var shop = session.AddRow(new SystemZewnESklep { Symbol = symbol, Blokada = blokada });
                var c = shop.Config;
                c.ZadaniaSynchTow = c.ZadaniaSynchObraz = c.ZadaniaSynchStatusZewn = c.ZadaniaSynchStanTow = c.ZadaniaSynchKonfig = flags;
                c.Ogolne.ZadaniaSynchDok = flags;
                c.WarunekTowarow = "Nazwa != 'Ukryty'";
                return shop;
            }
            // ON2 takes every task kind but gets no link below, so its product tasks come out as
            // Add where ON's are Update.
            var shops = new[] { Shop("ON", true), Shop("ON2", true), Shop("OFF", false), Shop("STARY", true, blokada: true) };
            kubek = session.AddRow(new Towar { Kod = "KUBEK", Nazwa = "Kubek" }).Guid;
            talerz = session.AddRow(new Towar { Kod = "TALERZ", Nazwa = "Talerz" }).Guid;
            // Only KUBEK is linked, with external id "1", to every shop except ON2.
            foreach (var shop in shops.Where(s => s.Symbol != "ON2"))
                session.AddRow(new RelacjaZewn { SystemZewn = shop, ZapisTabela = "Towary", Zapis = kubek, ZapisZewn = "1" });
            session.Save();
            // `user` is opened after Save so that it reads the saved shops, products and links.
            user = login.CreateSession();
        }

        private Towar Towar(Guid guid) => TowaryModule.GetInstance(user).Towary[guid];
        private SystemZewnESklep Shop(string symbol) => (SystemZewnESklep)CoreModule.GetInstance(user).SystemyZewn.WgSymbol[symbol];

        /// <summary>
        /// Changes are made inside the transaction returned by user.Logout(true), committed, and
        /// then saved. The tasks those changes queue can be seen only after both steps, so the
        /// assertions come after Edit returns.
        /// </summary>
        private void Edit(Action edit)
        {
            using (var transaction = user.Logout(true))
            {
                edit();
                transaction.Commit();
            }
            user.Save();
        }

        /// <summary>
        /// Each task is shown as "shop table record action". The record is the ToString of the row
        /// with the task's Guid, or empty when that row is gone, so a deleted KUBEK reads "ON
        /// Towary  Delete" with two spaces. The strings are sorted, so the comparisons do not
        /// depend on queue order.
        /// </summary>
        private string[] Tasks() => CoreModule.GetInstance(user).ZadaniaZewnSynch.Cast<ZadanieZewnSynch>()
            .Select(z => $"{z.SystemZewn.Symbol} {z.ZapisTabela} {(user.Tables[z.ZapisTabela].FirstOrDefault(r => ((GuidedRow)r).Guid == z.Zapis))} {z.Akcja}")
            .OrderBy(t => t).ToArray();

        [Fact]
        public void ProductEditsAndFeatureChangesQueueTasksForTheShopsThatTakeThem()
        {
            // Two renames of the same product leave a single task per shop. ON gets Update because
            // it is linked and ON2 gets Add because it is not, while OFF (flags off) and STARY
            // (blocked) get nothing.
            Edit(() => Towar(kubek).Nazwa = "Kubek duży");
            Edit(() => Towar(kubek).Nazwa = "Kubek mały");
            Assert.Equal(new[] { "ON Towary KUBEK Update", "ON2 Towary KUBEK Add" }, Tasks());

            // A feature value on the unlinked TALERZ queues Add for ON and ON2. Adding MISKA
            // queues nothing by itself, as the next assertion shows; only its later feature change
            // queues Add.
            Edit(() => Towar(talerz)["Kolor"] = "biały");
            Edit(() => user.AddRow(new Towar { Kod = "MISKA" }));
            Assert.Equal(new[] { "ON Towary KUBEK Update", "ON Towary TALERZ Add", "ON2 Towary KUBEK Add", "ON2 Towary TALERZ Add" }, Tasks());
            Edit(() => user.Tables["Towary"].OfType<Towar>().Single(t => t.Kod == "MISKA")["Kolor"] = "zielony");
            Assert.Contains("ON Towary MISKA Add", Tasks());
        }

        [Fact]
        public void DeletedOrHiddenProductQueuesDeleteWhenLinkedElseLosesItsTasks()
        {
            // Renaming TALERZ queues Add, but renaming it to Ukryty moves it outside the shop
            // condition, and its tasks are dropped because it has no link.
            Edit(() => Towar(talerz).Nazwa = "Talerz płytki");
            Edit(() => Towar(talerz).Nazwa = "Ukryty");
            // KUBEK is linked to ON, OFF and STARY, but only ON both takes tasks and is unblocked,
            // so only ON gets Delete. ON2's unlinked tasks for KUBEK disappear.
            Edit(() => Towar(kubek).Delete());

            Assert.Equal(new[] { "ON Towary  Delete" }, Tasks());
        }

        [Fact]
        public void AttachmentsOfALinkedProductQueueImageUpdates()
        {
            Attachment zdjecie = null;
            // Only the attachment of the linked KUBEK queues UpdateImages, and only for ON. The
            // attachment of the unlinked TALERZ queues nothing.
            Edit(() => zdjecie = user.AddRow(new Attachment(Towar(kubek), AttachmentType.File) { Name = "kubek.jpg" }));
            Edit(() => user.AddRow(new Attachment(Towar(talerz), AttachmentType.File) { Name = "talerz.jpg" }));
            Assert.Equal(new[] { "ON Towary KUBEK UpdateImages" }, Tasks());

            // With the queue emptied, marking the picture as visible on the web queues the same
            // task again.
            Edit(() => CoreModule.GetInstance(user).ZadaniaZewnSynch.Single().Delete());
            Edit(() => zdjecie.WidocznyWSieci = true);
            Assert.Equal(new[] { "ON Towary KUBEK UpdateImages" }, Tasks());
        }

        [Fact]
        public void ShopConfigurationElementsQueueTheirTasks()
        {
            // The feature and its link to ON (external id "5") are saved from separate sessions
            // before the test edits anything.
            var kolor = login.CreateSession().AddRow(new FeatureDefinition { TableName = "Towary", Name = "Kolor" });
            // The feature is already linked to ON: its new element updates it in the shop.
            login.CreateSession().AddRow(new RelacjaZewn { SystemZewn = Shop("ON"), ZapisTabela = "FeatureDefs", Zapis = kolor.Guid, ZapisZewn = "5" });
            Edit(() =>
            {
                // The same four elements are added to ON and to OFF; the null entries have no
                // element row. Only ON's elements produce the tasks asserted below, which include
                // stock info for KUBEK, the one product linked to ON.
                foreach (var (rodzaj, element) in new (RodzajElementuESklepu, Row)[]
                {
                    (RodzajElementuESklepu.MagazynTowarow, user.AddRow(new Magazyn { Symbol = "MAG" })),
                    (RodzajElementuESklepu.GrupaTowarow, null), (RodzajElementuESklepu.Technologia, null),
                    (RodzajElementuESklepu.Parametr, kolor),
                })
                    foreach (var shop in new[] { "ON", "OFF" })
                        user.AddRow(new ElemSysZewn { SystemZewn = Shop(shop), Rodzaj = rodzaj, Element = element });
            });

            Assert.Equal(new[] { "ON FeatureDefs Kolor UpdateProductFeatureDefs", "ON SystemyZewn ON UpdateProducerList",
                "ON SystemyZewn ON UpdateProductGroups", "ON Towary KUBEK UpdateStockInfo" }, Tasks());

            // A feature not linked yet is added to the shop by its new element; removing the element takes the task back.
            var rozmiar = login.CreateSession().AddRow(new FeatureDefinition { TableName = "Towary", Name = "Rozmiar" });
            ElemSysZewn element = null;
            // The unlinked feature gets Add from its new element, and deleting the element takes
            // that task back.
            Edit(() => element = user.AddRow(new ElemSysZewn { SystemZewn = Shop("ON"), Rodzaj = RodzajElementuESklepu.Parametr, Element = rozmiar }));
            Assert.Contains("ON FeatureDefs Rozmiar Add", Tasks());
            Edit(() => element.Delete());
            Assert.DoesNotContain(Tasks(), t => t.Contains("Rozmiar"));
        }

        [Fact]
        public void TradeDocumentsQueueStatusAndStockTasksOnlyForTheirShops()
        {
            // This warehouse is added outside Edit and is saved by the first Edit's Save.
            var magazyn = user.AddRow(new Magazyn { Symbol = "MAG" });
            DokumentHandlowy zakup = null, zamowienie = null;
            Edit(() =>
            {
                user.AddRow(new ElemSysZewn { SystemZewn = Shop("ON"), Rodzaj = RodzajElementuESklepu.Inny, Element = magazyn });
                // Approving this purchase document later queues UpdateStockInfo for the product
                // lines of shop ON. Only KUBEK is linked to ON, so TALERZ gets no task.
                zakup = user.AddRow(new DokumentHandlowy { Numer = "PZ/1", Kategoria = KategoriaHandlowa.Zakup, Magazyn = magazyn, KierunekMagazynu = KierunekPartii.Przychód, TypPartii = TypPartii.Zakupu });
                user.AddRow(new PozycjaDokHandlowego { Dokument = zakup, Towar = Towar(kubek) });
                user.AddRow(new PozycjaDokHandlowego { Dokument = zakup, Towar = Towar(talerz) });
                // The order is linked to ON and OFF, and its status change queues UpdateStatus
                // only for ON because OFF's flags are off.
                zamowienie = user.AddRow(new DokumentHandlowy { Numer = "ZO/1", Kategoria = KategoriaHandlowa.Sprzedaz });
                foreach (var shop in new[] { "ON", "OFF" })
                    user.AddRow(new RelacjaZewn { SystemZewn = Shop(shop), ZapisTabela = "DokHandlowe", Zapis = zamowienie.Guid, ZapisZewn = "7" });
            });

            Edit(() => zakup.Stan = StanDokumentuHandlowego.Zatwierdzony);
            Edit(() => zamowienie.StatusZewn = "wysłane");

            Assert.Equal(new[] { "ON DokHandlowe ZO/1 UpdateStatus", "ON Towary KUBEK UpdateStockInfo" }, Tasks());
        }

        [Fact]
        public void CreateTasksDialogQueuesTheChosenTasksForTheSelectedProducts()
        {
            var context = new Context(user);
            // The worker reads the selected products from the context under the Towar[] type key.
            context[typeof(Towar[])] = new[] { Towar(kubek), Towar(talerz) };
            // Create returns a query dialog whose Parameters are the task options. Here only
            // Update is chosen.
            var query = (QueryContextInformation)new CreateSynchronisationTasksWorker(context).Create(context);
            var options = (CreateSynchronisationTasks)query.Parameters;
            options.Add = options.Remove = false;
            options.Update = true;

            // Accepting returns null and queues tasks for ON, ON2 and OFF, even though OFF's flags
            // are off, while the blocked STARY gets none. Linked products get Update and unlinked
            // products get Add, as listed.
            Assert.Null(query.Accept(null));
            Assert.Equal(new[] { "OFF Towary KUBEK Update", "OFF Towary TALERZ Add", "ON Towary KUBEK Update", "ON Towary TALERZ Add",
                "ON2 Towary KUBEK Add", "ON2 Towary TALERZ Add" }, Tasks());
        }
    }
}
