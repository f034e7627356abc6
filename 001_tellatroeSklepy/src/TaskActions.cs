/*
 * Queues synchronisation tasks (ZadanieZewnSynch rows) for every e-shop external system that is
 * not blocked, whenever a trade document changes. AddSynchronisationTask walks the document's
 * lines and calls AddTask for each visible product that is already related to the shop.
 * AddUpdateStatusTask adds or removes a status task for the document itself, depending on its
 * category and new state. AddTask merges the requested action with tasks already pending for the
 * same record. DeleteSynchronizationTasks sends an XML delete request through Integrator.Update.
 * Changes are made inside a session Logout transaction, followed by Commit and InvokeChanged.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Enums;
using Soneta.Handel;
using Soneta.Magazyny;
using Soneta.Towary;
using Soneta.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Handel.Extensions;
using tellatro.Integrator;
namespace tellatro.e_Sklepy
{
    public static class TaskActions
    {
        /// <summary>
        /// The action is passed unchanged to AddTask, with "Towary" as the table, once per
        /// qualifying document line. A product that appears on several lines reaches AddTask
        /// several times, and its duplicate checks decide whether a second task is added.
        /// </summary>
        public static void AddSynchronisationTask(DokumentHandlowy dokumentHandlowy, SynchronisationTaskAction action)
        {
            var coreModule = CoreModule.GetInstance(dokumentHandlowy);
            RowCondition condition = new FieldCondition.Equal("Typ", TypSystemuZewn.ESklep);
            condition &= new FieldCondition.Equal("Blokada", false);
            // Selects only external systems of type ESklep with Blokada false, read through the
            // WgSymbol index.
            var systemyZewn = coreModule.SystemyZewn.WgSymbol[condition];
            var enumerator = systemyZewn.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var eSklep = (SystemZewnESklep)enumerator.Current;
                //Zadania w systemie zewnetrznym globalnie wylaczone lub wylaczone dodawanie zadan dotyczacych stanow towarow
                if (!eSklep.Config.Ogolne.ZadaniaSynchStanTow) continue;

                // Stock updates are skipped for shops whose configured elements do not include the
                // document's warehouse. Other actions ignore the warehouse.
                if (action == SynchronisationTaskAction.UpdateStockInfo && !StockIsSelectedInConfiguration(eSklep, dokumentHandlowy.Magazyn))
                    continue;

                foreach (PozycjaDokHandlowego pozycja in dokumentHandlowy.Pozycje)
                {
                    if (!CheckProductVisibility(pozycja.Towar, eSklep))
                    {
                        continue;
                    }
                    //Towar pozycji nie znajduje sie w relacjach
                    if (coreModule.RelacjeZewn.WgSystemZewn[eSklep, pozycja.Towar.Guid].GetNext() == null)
                        continue;
                    AddTask(coreModule, eSklep, (pozycja.Towar), "Towary", action);
                    
                }
            }
        }

        public static void AddUpdateStatusTask(DokumentHandlowy dokumentHandlowy, StanDokumentuHandlowego newState, KategoriaHandlowa category)
        {
            var coreModule = CoreModule.GetInstance(dokumentHandlowy);
            RowCondition condition = new FieldCondition.Equal("Typ", TypSystemuZewn.ESklep);
            condition &= new FieldCondition.Equal("Blokada", false);
            var systemyZewn = coreModule.SystemyZewn.WgSymbol[condition];
            var enumerator = systemyZewn.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var eSklep = (SystemZewnESklep)enumerator.Current;
                //System jest globalnie wylaczony, globalnie wylaczone zadania synchronizacji dotyczące dokumentów handlowych
                if (eSklep.Blokada || !eSklep.Config.Ogolne.ZadaniaSynchDok) continue;
                // Finds any pending task for this document in table "DokHandlowe", whatever its
                // action. An existing task blocks adding another one below.
                var zadanieSynchronizacji = coreModule.ZadaniaZewnSynch.WgSystemZewn[eSklep].
                    FirstOrDefault(z => z.Zapis == dokumentHandlowy.Guid
                        && z.ZapisTabela.Equals("DokHandlowe"));
                // A relation means the document is already linked to this shop. GetNext returns
                // the first match or null.
                var relacjaZewn = coreModule.RelacjeZewn.WgSystemZewn[eSklep, dokumentHandlowy.Guid].GetNext();

                // The transaction is committed even when no branch applies, for example for a sale
                // entering a state other than Zatwierdzony or Bufor.
                using (var transaction = eSklep.Session.Logout(true))
                {
                    #region Insert
                    if (category == KategoriaHandlowa.Sprzedaz)
                    {
                        // A sale that is approved and linked to the shop, with no pending task,
                        // gets an UpdateStatus task.
                        if (newState == StanDokumentuHandlowego.Zatwierdzony && relacjaZewn != null && zadanieSynchronizacji == null)
                        {
                            ZadanieZewnSynch task = new ZadanieZewnSynch()
                            {
                                SystemZewn = eSklep,
                                Zapis = dokumentHandlowy.Guid,
                                ZapisTabela = "DokHandlowe",
                                Akcja = SynchronisationTaskAction.UpdateStatus.ToString(),
                                Data = DateTime.Now,
                            };
                            coreModule.ZadaniaZewnSynch.AddRow(task);
                        }
                        else if (newState == StanDokumentuHandlowego.Bufor && zadanieSynchronizacji == null && relacjaZewn != null)
                        {
                            ZadanieZewnSynch task = new ZadanieZewnSynch()
                            {
                                SystemZewn = eSklep,
                                Zapis = dokumentHandlowy.Guid,
                                ZapisTabela = "DokHandlowe",
                                Akcja = SynchronisationTaskAction.UpdateStatus.ToString(),
                                Data = DateTime.Now,
                            };
                            coreModule.ZadaniaZewnSynch.AddRow(task);
                        }
                        else if (newState == StanDokumentuHandlowego.Bufor && zadanieSynchronizacji != null && relacjaZewn == null)
                        {
                            zadanieSynchronizacji.Delete();
                        }

                    }
                    else if (category == KategoriaHandlowa.Zakup)
                    {
                        // A purchase that is cancelled or returned to Bufor, linked and without a
                        // pending task, gets an UpdateStatus task. Purchases never remove tasks
                        // here.
                        if ((newState == StanDokumentuHandlowego.Anulowany || newState == StanDokumentuHandlowego.Bufor) && zadanieSynchronizacji == null && relacjaZewn != null)
                        {
                            ZadanieZewnSynch task = new ZadanieZewnSynch()
                            {
                                SystemZewn = eSklep,
                                Zapis = dokumentHandlowy.Guid,
                                ZapisTabela = "DokHandlowe",
                                Akcja = SynchronisationTaskAction.UpdateStatus.ToString(),
                                Data = DateTime.Now,
                            };
                            coreModule.ZadaniaZewnSynch.AddRow(task);
                        }
                    }
                    #endregion
                    transaction.Commit();
                    eSklep.Session.InvokeChanged();
                }
            }
        }

        /// <summary>
        /// Tasks are keyed by the row's guided root Guid plus the table name, so a child row queues
        /// a task for its root record. A blocked shop gets no task.
        /// </summary>
        public static void AddTask(CoreModule module, SystemZewnESklep eSklep, Row row, string table, SynchronisationTaskAction action)
        {
            if (eSklep.Blokada) return;
            using (var transaction = eSklep.Session.Logout(true))
            {
                var task = module.ZadaniaZewnSynch.WgSystemZewn[eSklep].FirstOrDefault(z => z.Zapis == row.GetGuidedRoot().Guid && z.ZapisTabela.Equals(table));
                var relation = module.RelacjeZewn.WgSystemZewn[eSklep, row.GetGuidedRoot().Guid].GetNext();
                // When there is no task or its Akcja is not a valid name, TryParse leaves
                // taskAction at the enum's default value.
                Enum.TryParse<SynchronisationTaskAction>(task?.Akcja, out var taskAction);
                // A pending Update task that is still New in this session is dropped, unless a
                // Delete is requested. Control then falls through so the new action can be added
                // in its place.
                if (task != null && taskAction == SynchronisationTaskAction.Update && task.State == RowState.New && action != SynchronisationTaskAction.Delete)
                {
                    task.Delete();
                }
                else if (task != null && taskAction != SynchronisationTaskAction.Update && taskAction != SynchronisationTaskAction.UpdateStockInfo && taskAction != SynchronisationTaskAction.UpdateImages)
                {
                    if (taskAction == SynchronisationTaskAction.UpdateProductFeatureDefs || taskAction == SynchronisationTaskAction.UpdateProductGroups) //synchronizacja na żądanie
                    {
                        if (module.ZadaniaZewnSynch.WgSystemZewn[eSklep, row.GetGuidedRoot().Guid]
                           .FirstOrDefault(z => z.ZapisTabela.Equals(table) && z.Akcja == action.ToString()) != null)
                            return;
                    }
                    else
                        return;
                }
                else if (action == SynchronisationTaskAction.Delete)
                {
                    var tasks = module.ZadaniaZewnSynch.WgSystemZewn[eSklep]
                        .Where(z => z.Zapis == row.GetGuidedRoot().Guid && z.ZapisTabela.Equals(table))
                        .ToList();
                    tasks.ForEach(t => t.Delete());
                }
                else if (task != null && action == taskAction)
                {
                    return;
                }
                // Images are sent only for records that already exist in the shop, that is, when a
                // relation exists.
                if (action == SynchronisationTaskAction.UpdateImages && relation == null)
                {
                    return;

                }
                    
                // An Update for a record that has no relation yet is queued as Add. Example: a
                // product never sent to the shop, with action Update, gets a task with Akcja
                // "Add".
                SynchronisationTaskAction newAction = 
                    (relation == null && action == SynchronisationTaskAction.Update) ? 
                    SynchronisationTaskAction.Add : action;

                ZadanieZewnSynch newTask = new ZadanieZewnSynch()
                {
                    SystemZewn = eSklep,
                    Zapis = row.GetGuidedRoot().Guid,
                    ZapisTabela = table,
                    Akcja = newAction.ToString(),
                    Data = DateTime.Now
                };

                // Final duplicate guard on record, table and action name. Commit is reached only
                // when a new task is actually added.
                ZadanieZewnSynch taskExists =
                    module.ZadaniaZewnSynch.WgSystemZewn[eSklep].
                    FirstOrDefault(z => z.Zapis == newTask.Zapis
                        && z.ZapisTabela.Equals(newTask.ZapisTabela)
                        && z.Akcja.Equals(newTask.Akcja));
                if (taskExists != null)
                    return;

                module.ZadaniaZewnSynch.AddRow(newTask);
                transaction.Commit();
                eSklep.Session.InvokeChanged();
            }
        }

        public static void DeleteSynchronizationTasks(SystemZewnESklep eSklep, List<ZadanieSynchronizacji> synchronisationTasks)
        {
            // The tasks are serialized into an UpdateParamsData envelope by
            // XmlHelper.CreateDeleteTaskRequest.
            string parameters = XmlHelper.CreateDeleteTaskRequest(synchronisationTasks);
         
            // The shop symbol is passed as the schema parameter, and the schema name is chosen
            // from the shop kind.
            var updateParameters = new UpdateParams
            {
                Data = parameters,
                SchemaParam = eSklep.Symbol,
                SchemaName = GetSchemaName(eSklep.Config.Rodzaj),
                TableName = "ZadaniaZewnSynch"
            };
            Integrator.Update(eSklep.Session, updateParameters);
        }
        /// <summary>
        /// Each of the four handled shop kinds maps to its own "_AfterSync" schema name. Any other
        /// kind throws NotSupportedException carrying the kind's name.
        /// </summary>
        private static string GetSchemaName(RodzajESklepu type)
        {
            switch (type)
            {
                case RodzajESklepu.Magento:
                    return "Magento_AfterSync";

                case RodzajESklepu.PrestaShop:
                    return "Presta_AfterSync";

                case RodzajESklepu.NoveosShop:
                    return "Shoper_AfterSync";

                case RodzajESklepu.WooCommerce:
                    return "WooCommerce_AfterSync";

                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        private static bool StockIsSelectedInConfiguration(SystemZewnESklep eSklep, Magazyn magazyn)
        {
            // A warehouse counts as selected when any of the shop's ElementySysZewn entries points
            // to it.
            return eSklep.ElementySysZewn.Any(elem => elem.Element == magazyn);
        }
        private static bool CheckProductVisibility(Towar towar, SystemZewnESklep eSklep)
        {
            return eSklep.CzyTowarWidoczny(towar);
        }
    }
}
