/*
 * Finds records of one table that changed since LastDate. It pages the change log in time order,
 * starting after change LastId when one is given, and loads the records whose Guid those changes
 * name, filtered by the request's Condition. Batches of RowCount changes are read until RowCount
 * distinct records are gathered, the log runs out, or the yield check stops the loop. The last
 * change read becomes the paging state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;

namespace tellatro.Integrator
{
    /// <summary>Klasa dostarczająca dane do przetworzenia dla metody Get (GetResult),
    /// w przypadku, gdy search == 0 i changedRows == true oraz search == 2
    /// </summary>
    internal class ChangedRowsProvider : IRowsProvider
    {
        public IList GetRows(Session session, GetParams pars, bool apiKeyRequired, out LastInfo lastInfo)
        {
            RowCondition condition = new FieldCondition.GreaterEqual("Time", pars.LastDate);
            condition &= new FieldCondition.Equal("SourceTable", pars.TableName);
            // LastId is a change-log ID here, as returned earlier in LastInfo.Id, not a record ID.
            if (pars.LastId > 0)
            {
                // wszystkie zmiany po ostatnio przetworzonym ID
                condition &= new FieldCondition.Greater("ID", pars.LastId);
            }

            BusinessModule busMod = BusinessModule.GetInstance(session);
            SubTable changes = busMod.ChangeInfos.ByTime;
            View viewChanges = changes.CreateView();
            viewChanges.LoadingRowsCount = pars.RowCount;
            
            viewChanges.Condition = condition;

            bool moreRows;
            // zmienna przechowująca wiersze do eksportu
            var list = new List<Row>();
            ChangeInfo last = null;
            
            var counter = 0;
            do
            {
                counter++;

                var sourceGuids = new ArrayList();

                Row[] tmpRows;
                moreRows = viewChanges.GetNext(last, out tmpRows);
                foreach (ChangeInfo changeInfo in tmpRows)
                {
                    last = changeInfo;
                    sourceGuids.Add(changeInfo.SourceGuid);
                }

                RowCondition conditionGuid = new FieldCondition.In("Guid", sourceGuids.ToArray());
                conditionGuid &= string.IsNullOrEmpty(pars.Condition) ? RowCondition.Empty : RowCondition.Compile(pars.Condition);
                var viewSource = session.Tables[pars.TableName, true].PrimaryKey.CreateView();
                viewSource.Condition = conditionGuid;
                
                // Several changes to one record produce a single entry, because rows already in
                // the list are skipped. A whole batch is added before the count check, so the list
                // can end up longer than RowCount.
                foreach (Row row in viewSource)
                {
                    if (!list.Contains(row))
                    {
                        list.Add(row);
                    }
                }

                //to tylko na użytek zwrotny
                var time = DateTime.Now;
                var id = 0;
                // If no change has been read yet, Date falls back to the current time and Id to 0.
                if (last != null)
                {
                    time = last.Time;
                    id = last.ID;
                }
                lastInfo = new LastInfo() {Date = time, Id = id, End = !moreRows};
                
                // co 10 pętli sprawdzane jest, czy znaleziono wystarczająco rekordów - zabezpieczenie w przypadku, gdy 
                // przetwarzamy miliony zmian, ale otrzymujemy 0 wierszy
            } while (moreRows && list.Count < pars.RowCount && !Break(list.Count, pars.RowCount, counter));

            return list;
        }

        /// <summary>
        /// Runs only on batches 10, 20, 30 and so on. At batch 10 with RowCount 100, fewer than 20
        /// gathered records ends the loop. The bar rises by 20 percentage points every ten batches.
        /// </summary>
        private bool Break(int count, int iloscRekordow, int loop)
        {
            if (loop >= 10 && loop % 10 == 0)
            {
                var percent = loop * 2;
                return ((count / (double)iloscRekordow) * 100) < percent;
            }
            return false;
        }
    }
}
