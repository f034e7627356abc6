/*
 * Turns the checked options into synchronisation tasks for the selected products. Each unblocked
 * e-shop system gets one task per product and per chosen action, and all tasks are added inside a
 * single Invoke call. If no option is checked the action list is empty and nothing is queued.
 */
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Towary;

namespace tellatro.e_Sklepy.Workers
{
    public partial class CreateSynchronisationTasksWorker
    {
        /// <summary>
        /// Accepts the options: queues the chosen kinds of tasks for the selected products in every
        /// active e-shop, in one transaction.
        /// </summary>
        private object Create()
        {
            Context.Get(out Towar[] towary);
            var coreModule = CoreModule.GetInstance(Session);
            // Only external systems of the e-shop type are taken.
            RowCondition condition = new FieldCondition.Equal("Typ", TypSystemuZewn.ESklep);
            // Systems with Blokada set are left out.
            condition &= new FieldCondition.Equal("Blokada", false);
            // Unchecked options are dropped and the order of this array is kept; with Add and
            // UpdateStockInfo checked the list is [Add, UpdateStockInfo].
            var actions = new[]
            {
                (_params.Add, SynchronisationTaskAction.Add),
                (_params.Remove, SynchronisationTaskAction.Delete),
                (_params.Update, SynchronisationTaskAction.Update),
                (_params.UpdateStockInfo, SynchronisationTaskAction.UpdateStockInfo)
            }.Where(a => a.Item1).Select(a => a.Item2).ToList();

            Invoke(() =>
            {
                // Tasks added = shops × products × actions; 2 shops, 3 products and 2 actions give
                // 12 AddTask calls.
                foreach (SystemZewnESklep eSklep in coreModule.SystemyZewn.WgSymbol[condition])
                    foreach (var towar in towary)
                        foreach (var action in actions)
                            TaskActions.AddTask(coreModule, eSklep, towar, "Towary", action);
            });
            return null;
        }
    }
}
