/*
 * Pages through external synchronization tasks queued for one table and external system,
 * optionally for one action only, and returns the source records those tasks point to. Each task
 * batch is collapsed to its distinct records. These are loaded with the request's Condition and
 * ordered by their earliest task ID. Batches are read until RowCount records are gathered, the
 * tasks run out, or the yield check stops the loop.
 */
using Soneta.Business;
using Soneta.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace tellatro.Integrator
{
    /// <summary>Klasa dostarczająca zmiany spoza enovy do przetworzenia dla metody Get (GetResult),
    /// </summary>
    internal class TaskRowsProvider : IRowsProvider
    {
        public IList GetRows(Session session, GetParams pars, bool apiKeyRequired, out LastInfo lastInfo)
        {
            CoreModule module = CoreModule.GetInstance(session);

            SystemZewn IdentifySystemZewn()
            {
                if (string.IsNullOrEmpty(pars.ExternalSystem))
                {
                    return null;
                }

                if (Guid.TryParse(pars.ExternalSystem, out Guid systemZewnGuid))
                {
                    return module.SystemyZewn[systemZewnGuid];   
                }

                // A symbol is accepted in place of a GUID only when the API key setting is off.
                return apiKeyRequired
                    ? null
                    : module.SystemyZewn.WgSymbol[pars.ExternalSystem];
            }

            var systemZewn = IdentifySystemZewn();
            if (systemZewn == null)
            {
                // With no matching system, paging ends at once and null is returned. Integrator
                // replaces the null with an empty list.
                lastInfo = new LastInfo()
                {
                    Id = 0,
                    End = true
                };
                return null;
            }

            var table = module.ZadaniaZewnSynch.WgTabela[pars.TableName, systemZewn];
            var view = table.CreateView();
            if (!string.IsNullOrEmpty(pars.ActionName))
            {
                view.Condition = new FieldCondition.Equal("Akcja", pars.ActionName);
            }
            view.LoadingRowsCount = pars.RowCount;
            bool moreRows;

            var list = new List<Row>();
            
            // Paging resumes after the task with ID LastId. A value of 0, or an ID that cannot be
            // found, starts from the first task.
            ZadanieZewnSynch last = pars.LastId == 0
                                    ? null
                                    : RowFinder.Find(
                                        module.ZadaniaZewnSynch, 
                                        pars.LastId) as ZadanieZewnSynch;

            var counter = 0;
            do
            {
                counter++;

                moreRows = view.GetNext(last, out Row[] tmpRows);
                // Example: tasks 7 and 9 for one record and task 8 for another give 7 and 8 as
                // keys' values. Each record is then loaded once per batch and sorted by its
                // earliest task.
                var guidId = tmpRows.OfType<ZadanieZewnSynch>()
                                    .ToLookup(x => x.Zapis, x => x.ID)
                                    .ToDictionary(x => x.Key, x => x.Min());
                if (tmpRows.Length > 0)
                {
                    last = tmpRows[tmpRows.Length - 1] as ZadanieZewnSynch;

                    var sourceView = session.Tables[pars.TableName, true].PrimaryKey.CreateView();
                    sourceView.Condition = (string.IsNullOrEmpty(pars.Condition) ? RowCondition.Empty : RowCondition.Compile(pars.Condition)) & guidId.Keys
                        .Aggregate(RowCondition.Empty, (x, y) => x | new FieldCondition.Equal("Guid", y));
                    // GetGuidedRoot().Guid maps each loaded row back to the dictionary key used to
                    // build the Guid condition.
                    list.AddRange(sourceView.OrderBy(x => guidId[x.GetGuidedRoot().Guid]));
                }
                
                lastInfo = new LastInfo()
                {
                    Id = last?.ID ?? 0,
                    End = !moreRows
                };

            } while (moreRows && list.Count < pars.RowCount && !Break(list.Count, pars.RowCount, counter));
            return list;
        }

        /// <summary>
        /// Runs only on every tenth batch. It stops the loop when the gathered share of RowCount is
        /// below twice the batch number, in percent. At batch 20 with RowCount 100, 39 records stop
        /// it and 40 do not.
        /// </summary>
        private bool Break(int count, int iloscRekordow, int loop)
        {
            if (loop >= 10 && loop % 10 == 0)
            {
                var percent = (loop * 2.0);
                return ((count / (double)iloscRekordow) * 100) < percent;
            }
            return false;
        }
    }
}
