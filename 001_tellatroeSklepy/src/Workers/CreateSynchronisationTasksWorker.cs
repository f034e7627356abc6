/*
 * Action that shows a CreateSynchronisationTasks dialog, with a progress window, and runs a Create
 * handler on accept. The parameters are kept in _params, a field the rest of the class shares.
 */
using System;
using tellatro.e_Sklepy.Helpers;
using Soneta.Business;
using Soneta.Core;
using static Soneta.Core.CoreModule;

namespace tellatro.e_Sklepy.Workers
{
    public partial class CreateSynchronisationTasksWorker : ContextBase
    {
        private CreateSynchronisationTasks _params;

        public CreateSynchronisationTasksWorker(Context context) : base(context)
        {
        }

        [Action("Utwórz zadania dla towarów",
            IconPath = "Add",
            Target = ActionTarget.SelectableRow,
            Mode = ActionMode.SingleSession | ActionMode.Progress,
            Priority = 1)]
        public object Create(Context context)
        {
            _params = new CreateSynchronisationTasks();
            return new QueryContextInformation(_params)
            {
                AcceptHandler = Create
            };
        }

        public static bool IsVisibleCreate(Context context)
        {
            return VisibilityHelper.IsLicence(context.Session);
        }

        /// <summary>
        /// Runs the given action inside an editable transaction on the worker's session and commits
        /// it; if the action throws, Commit is skipped.
        /// </summary>
        private void Invoke(Action action)
        {
            using (ITransaction transaction = Session.Logout(true))
            {
                action.Invoke();

                transaction.Commit();
            }
        }
    }
}
