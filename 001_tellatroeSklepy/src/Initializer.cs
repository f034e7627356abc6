/*
 * Hooks ERP data events so that changes to products, attachments, shop configuration elements and
 * trade documents queue synchronisation tasks for the linked e-shops. Initialize registers the
 * handlers on the module schemas. Each handler then stores the row's session in _session before
 * reading CoreModule or ESklepy, since both are computed from that field. Handlers check per-shop
 * task switches in the shop config before queuing anything through TaskActions, and some delete
 * pending tasks inside a transaction opened with Session.Logout(true).
 */
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Towary;
using Soneta.Magazyny;
using Soneta.Handel.Extensions;
using Soneta.Handel;
using Soneta.Tools;

namespace tellatro.e_Sklepy
{
    public class Initializer : IProgramInitializer
    {
        /// <summary>
        /// Shared by all handlers and overwritten by each event; CoreModule and ESklepy read it, so
        /// it must be assigned before either is used.
        /// </summary>
        private Session _session;
        public CoreModule CoreModule => CoreModule.GetInstance(_session);
        /// <summary>
        /// Active e-shops are external systems of type ESklep that are not blocked, read through
        /// the by-symbol index with a field condition.
        /// </summary>
        public SubTable ESklepy
        {
            get
            {
                RowCondition condition = new FieldCondition.Equal("Typ", TypSystemuZewn.ESklep);
                condition &= new FieldCondition.Equal("Blokada", false);
                return new SubTable(CoreModule.SystemyZewn.WgSymbol[condition]);
            }
        }

        public void Initialize()
        {
            RegisterAttachmentEvents();
            RegisterConfigurationEvents();
            RegisterProductEvents();
            RegisterDocumentEvents();
        }

        private void RegisterDocumentEvents()
        {
            HandelModule.DokumentHandlowySchema.AddStatusZewnAfterEdit(DocumentEventHandlerEditing);
        }

        private void RegisterProductEvents()
        {
            TowaryModule.TowarSchema.AddOnEditing(ProductEventHandlerEditing);
            TowaryModule.TowarSchema.AddOnAdded(ProductEventHandlerAdded);
            TowaryModule.TowarSchema.AddOnDeleted(ProductEventHandlerDeleted);
            TowaryModule.TowarSchema.AddOnLoaded(HandleFeatureChanged);
        }

        /// <summary>
        /// Collects the external relations recorded for this document and keeps those whose system
        /// is an e-shop. It queues one UpdateStatus task for each such shop whose document status
        /// sync switch is on.
        /// </summary>
        private void DocumentEventHandlerEditing(HandelModule.DokumentHandlowyRow row)
        {
            _session = row.Session;
            var shops = CoreModule.RelacjeZewn.WgZapis[row.Table.TableName, row.Guid];
            var systemyZewn = shops
                .Where(x => ((CoreModule.SystemZewnRow)((CoreModule.RelacjaZewnRow)x).SystemZewn).Typ == TypSystemuZewn.ESklep)
                .Select(x => ((CoreModule.RelacjaZewnRow)x).SystemZewn)
                .ToList();
            foreach (var o in systemyZewn)
            {
                var eSklep = (SystemZewnESklep)o;
                if (!UpdateDocumentStatusTaskEnabled(eSklep)) continue;
                TaskActions.AddTask(CoreModule, eSklep, row, row.Table.TableName, SynchronisationTaskAction.UpdateStatus);
            }
        }

        /// <summary>
        /// Runs on every product load. Rows already deleted or detached are skipped; others get a
        /// FeatureModified subscription that queues an Update whenever a feature of the loaded
        /// product changes.
        /// </summary>
        private void HandleFeatureChanged(TowaryModule.TowarRow towarRow)
        {
            if (towarRow.State.AnyOf(RowState.Deleted, RowState.Detached)) return;
            var towar = (Towar)towarRow;
            towar.FeatureModified += delegate
            {
                ProductEventHandler(towarRow, SynchronisationTaskAction.Update);
            };
        }

        private void ProductEventHandlerDeleted(TowaryModule.TowarRow towar)
        {
            ProductEventHandler(towar, SynchronisationTaskAction.Delete);
        }

        /// <summary>
        /// A newly added product queues nothing by itself. The Add task is queued from the
        /// FeatureModified subscription, so only once one of its features changes.
        /// </summary>
        private void ProductEventHandlerAdded(TowaryModule.TowarRow towarRow)
        {
            var towar = (Towar)towarRow;
            towar.FeatureModified += delegate
            {
                ProductEventHandler(towarRow, SynchronisationTaskAction.Add);
            };
        }

        private void ProductEventHandlerEditing(TowaryModule.TowarRow towar)
        {
            ProductEventHandler(towar, SynchronisationTaskAction.Update);
        }

        private void RegisterConfigurationEvents()
        {
            CoreModule.ElemSysZewnSchema.AddOnAdded(ShopConfigurationEventHandler);
            CoreModule.ElemSysZewnSchema.AddOnDeleted(ShopConfigurationEventHandler);
        }

        private void RegisterAttachmentEvents()
        {
            BusinessModule.AttachmentSchema.AddOnAdded(AttachmentsEventHandler);
            BusinessModule.AttachmentSchema.AddOnEditing(AttachmentsEventHandler);
            BusinessModule.AttachmentSchema.AddVisibleInNetAfterEdit(AttachmentsEventHandler);
            BusinessModule.AttachmentSchema.AddOnDeleted(AttachmentsEventHandler);
        }

        /// <summary>
        /// For each active shop it looks up an existing task for this product with the same action,
        /// and the relation linking the shop to the product; shops with product sync off are
        /// skipped. A deleted or hidden product gets a Delete task when linked, and when unlinked
        /// all of its queued tasks in that shop are removed instead. A visible product gets the
        /// action queued only when no task with that action is pending, so a second Update while
        /// one waits adds nothing.
        /// </summary>
        private void ProductEventHandler(TowaryModule.TowarRow towar, SynchronisationTaskAction action)
        {
            _session = towar.Session;
            foreach (var o in ESklepy)
            {
                var eSklep = (SystemZewnESklep)o;
                var taskTow = CoreModule.ZadaniaZewnSynch
                    .WgSystemZewn[eSklep, towar.Guid]
                    .FirstOrDefault(z => z.ZapisTabela.Equals("Towary") && z.Akcja.Equals(action.ToString()));
                var relacja = CoreModule.RelacjeZewn.WgSystemZewn
                    .FirstOrDefault(r => r.SystemZewn == eSklep && r.ZapisTabela.Equals("Towary") &&
                                         r.Zapis.Equals(towar.Guid));

                var isVisible = CheckProductVisibility(eSklep, towar);


                if (!UpdateProductsTaskEnabled(eSklep)) continue;

                if (action == SynchronisationTaskAction.Delete || !isVisible)
                {
                    // A linked product gets exactly one Delete task whether or not a matching task
                    // already exists, since both branches queue the same task.
                    if (relacja != null && taskTow == null)
                    {
                        TaskActions.AddTask(CoreModule, eSklep, towar, "Towary", SynchronisationTaskAction.Delete);
                    }

                    if (relacja != null && taskTow != null)
                    {
                        TaskActions.AddTask(CoreModule, eSklep, towar, "Towary", SynchronisationTaskAction.Delete);
                    }
                    if (relacja == null)
                    {
                        // Removing the tasks needs its own edit transaction; the using block
                        // disposes it and CommitUI saves the deletions.
                        using (var t = towar.Session.Logout(true))
                        {
                            foreach (var task in CoreModule.ZadaniaZewnSynch.WgSystemZewn[eSklep, towar.Guid]) task.Delete();
                            t.CommitUI();
                        }
                    }
                }
                else if (action != SynchronisationTaskAction.Delete && taskTow == null)
                {
                    TaskActions.AddTask(CoreModule, eSklep, towar, "Towary", action);
                }
            }
        }

        /// <summary>
        /// Only elements of e-shops are handled. The element kind picks the work: stock warehouse,
        /// technology, feature parameter or product group; any other kind returns without queuing.
        /// </summary>
        private void ShopConfigurationEventHandler(CoreModule.ElemSysZewnRow elemSysZewn)
        {
            if (!(elemSysZewn.SystemZewn is SystemZewnESklep sklep)) return;
            _session = elemSysZewn.Session;
            if (elemSysZewn.Rodzaj == RodzajElementuESklepu.MagazynTowarow)
            {
                // Stock sync must be on. Then every product that the shop shows and that is
                // already linked to it gets an UpdateStockInfo task, scanning the whole product
                // table.
                if (!UpdateStockStatusTaskEnabled(sklep)) return;
                var towaryModule = TowaryModule.GetInstance(_session);
                foreach (Towar product in towaryModule.Towary)
                {
                    var isVisible = sklep.CzyTowarWidoczny(product);
                    var relacja = CoreModule.RelacjeZewn.WgSystemZewn[sklep, product.Guid].GetNext();
                    if (isVisible && relacja != null)
                        TaskActions.AddTask(CoreModule, sklep, product, "Towary",
                            SynchronisationTaskAction.UpdateStockInfo);
                }
            }
            else if (elemSysZewn.Rodzaj == RodzajElementuESklepu.Technologia)
            {
                // A technology element refreshes the shop's producer list, queued on the shop row
                // itself under the SystemyZewn table name.
                if (sklep.Config.ZadaniaSynchKonfig)
                    TaskActions.AddTask(CoreModule, sklep, sklep, "SystemyZewn",
                        SynchronisationTaskAction.UpdateProducerList);
            }
            else
            {
                Row row = sklep;
                var relations = CoreModule.RelacjeZewn;
                if (!elemSysZewn.Rodzaj.AnyOf(RodzajElementuESklepu.Parametr, RodzajElementuESklepu.GrupaTowarow))
                    return;
                if (!UpdateConfigurationTaskEnabled(sklep)) return;
                // Default for both remaining kinds; a parameter may switch it to Delete or Add
                // below, and a product group switches it to UpdateProductGroups.
                var action = SynchronisationTaskAction.UpdateProductFeatureDefs;
                if (elemSysZewn.Rodzaj == RodzajElementuESklepu.Parametr)
                {
                    // The element of a parameter entry is a feature definition; relation tells
                    // whether that feature is already linked to this shop.
                    var featureDefinition = (FeatureDefinition)elemSysZewn.Element;
                    var relation = relations.WgSystemZewn[sklep, featureDefinition.Guid].GetNext();
                    var condition = RowCondition.Empty;
                    condition &= new FieldCondition.Equal("Element", elemSysZewn.Element);
                    // When no element of this shop still references the feature and the feature is
                    // linked, the feature is to be deleted from the shop.
                    if (sklep.ElementySysZewn[condition].GetNext() == null)
                        if (relation != null)
                            action = SynchronisationTaskAction.Delete;

                    // A deleted element of a linked feature that already has a pending Delete task
                    // removes that task in its own transaction and queues nothing.
                    if (relation != null && elemSysZewn.State == RowState.Deleted)
                    {
                        var zadanieZewn =
                            CoreModule.ZadaniaZewnSynch.WgSystemZewn[sklep, featureDefinition.Guid].FirstOrDefault(z =>
                                z.Akcja.Equals("Delete"));
                        if (zadanieZewn != null)
                        {
                            using (var t = _session.Logout(true))
                            {
                                zadanieZewn.Delete();
                                t.Commit();
                            }

                            return;
                        }
                    }

                    // A detached or deleted element whose feature was never linked only cancels its
                    // pending task.
                    if (relation == null && (elemSysZewn.State == RowState.Detached || elemSysZewn.State == RowState.Deleted))
                    {
                        var zadanieZewn =
                            CoreModule.ZadaniaZewnSynch.WgSystemZewn[sklep].FirstOrDefault(z =>
                                z.Zapis == featureDefinition.Guid);
                        if (zadanieZewn == null) return;
                        using (var t = _session.Logout(true))
                        {
                            zadanieZewn.Delete();
                            t.Commit();
                        }

                        return;
                    }

                    // A new element whose feature was never linked adds the feature to the shop.
                    if (relation == null && elemSysZewn.State == RowState.New)
                    {
                        action = SynchronisationTaskAction.Add;
                    }

                    // Parameter tasks are stored against the feature definition under FeatureDefs;
                    // product group tasks stay on the shop row under SystemyZewn.
                    row = featureDefinition;
                }

                if (elemSysZewn.Rodzaj == RodzajElementuESklepu.GrupaTowarow)
                    action = SynchronisationTaskAction.UpdateProductGroups;

                TaskActions.AddTask(CoreModule, sklep, row,
                    elemSysZewn.Rodzaj == RodzajElementuESklepu.Parametr ? "FeatureDefs" : "SystemyZewn", action);
            }
        }

        /// <summary>
        /// Reacts only to attachments whose parent's runtime type is exactly Towar. For each active
        /// shop that has photo sync on and shows the product, an UpdateImages task is queued.
        /// </summary>
        private void AttachmentsEventHandler(BusinessModule.AttachmentRow attachment)
        {
            if (attachment.Parent.GetType() != typeof(Towar)) return;
            _session = attachment.Session;
            foreach (var o in ESklepy)
            {
                var eSklep = (SystemZewnESklep)o;
                var towar = attachment.Parent as TowaryModule.TowarRow;
                if (!UpdatePhotosTaskEnabled(eSklep)) continue;
                var isVisible = CheckProductVisibility(eSklep, towar);                
                if (!isVisible) continue;
                TaskActions.AddTask(CoreModule, eSklep, towar, "Towary",
                    SynchronisationTaskAction.UpdateImages);
            }
        }

        /// <summary>
        /// Each helper below reads one per-shop config switch or visibility check, giving the
        /// handlers readable names for them.
        /// </summary>
        private static bool UpdatePhotosTaskEnabled(SystemZewnESklep eSklep)
        {
            return eSklep.Config.ZadaniaSynchObraz;
        }

        private static bool UpdateDocumentStatusTaskEnabled(SystemZewnESklep eSklep)
        {
            return eSklep.Config.ZadaniaSynchStatusZewn;
        }

        private static bool UpdateStockStatusTaskEnabled(SystemZewnESklep eSklep)
        {
            return eSklep.Config.ZadaniaSynchStanTow;
        }

        private static bool CheckAttachmentVisibility(BusinessModule.AttachmentRow attachment, SystemZewnESklep eSklep)
        {            
            return eSklep.CzyZalacznikWidoczny(attachment);
        }

        private static bool UpdateConfigurationTaskEnabled(SystemZewnESklep eSklep)
        {
            return eSklep.Config.ZadaniaSynchKonfig;
        }

        private static bool UpdateProductsTaskEnabled(SystemZewnESklep eSklep)
        {
            return eSklep.Config.ZadaniaSynchTow;
        }

        private static bool CheckProductVisibility(SystemZewnESklep eSklep, TowaryModule.TowarRow towar)
        {            
            return eSklep.CzyTowarWidoczny(towar);
        }
    }
}
