/*
 * Reads one page of a table in primary-key order, starting after the row whose ID is LastId. Rows
 * are filtered by the request's Condition and by any DefXmlFiltr saved for this table and the
 * logged-in operator.
 */
using System.Collections;
using System.Collections.Generic;
using Soneta.Business;
using Soneta.Core;
using Soneta.Tools;

namespace tellatro.Integrator
{
    /// <summary>Klasa dostarczająca dane do przetworzenia dla metody Get (GetResult),
    /// w przypadku, gdy search == 0 i changedRows == false oraz search == 1
    /// </summary>
    internal class RowsProvider : IRowsProvider
    {
        public IList GetRows(Session session, GetParams pars, bool shouldCheckRestrictions, out LastInfo lastInfo)
        {
            RowCondition condition = !string.IsNullOrEmpty(pars.Condition)
                ? RowCondition.Compile(pars.Condition)
                : RowCondition.Empty;
            DefXmlFiltr defXmlFiltr = CoreModule.GetInstance(session).DefXmlFiltry.WgNazwaOperator[pars.TableName, session.Login.Operator];
            if (defXmlFiltr != null)
            {
                condition &= RowCondition.Compile(defXmlFiltr.Filtr);    
            }
            
            var table = session.Tables[pars.TableName, true];
            var view = table.PrimaryKey.CreateView();
            view.LoadingRowsCount = pars.RowCount;
            view.Condition = condition;
            
            // RowFinder gives null when LastId is below 1 or not found, and GetNext then starts
            // from the first matching row. At most RowCount rows come back.
            bool moreRows = view.GetNext(RowFinder.Find(table, pars.LastId), out Row[] tmpRows);
            
            Row last = null;
            if (tmpRows.Length > 0)
            {
                last = tmpRows[tmpRows.Length - 1];
            }

            // Date stays at DateTime.MinValue. Only Id and End carry paging state here.
            lastInfo = new LastInfo()
                           {
                               Id = last?.ID ?? 0,
                               End = !moreRows
                           };
            return tmpRows;
        }
    }
}
