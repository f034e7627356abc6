/*
 * Exposes a toolbar action that imports from the intermediate database using the connection string
 * from settings. A visibility check shows the action only when that connection string is
 * configured.
 */
using System;
using Tellatro.ImportyKsiegowe.ImportSettings;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Core;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    /// <summary>
    /// Worker importu z bazy pośredniej.
    /// </summary>
    public class IntermediateDatabaseImportWorker
    {
        private readonly Context _context;

        public IntermediateDatabaseImportWorker(Context context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            _context = context;
        }

        [Action("Importuj z bazy pośredniej...", Target = ActionTarget.ToolbarWithText, Mode = ActionMode.SingleSession | ActionMode.ConfirmSave | ActionMode.Progress, Icon = ActionIcon.INSERT, Priority = 1001)]
        public void Import()
        {
            // Passing no connection makes the importer fall back to the connection string in
            // settings.
            new IntermediateDatabaseImporter(new ImportParams(_context, null)).Import();
        }

        public static bool IsVisibleImport(Login login)
        {
            try
            {
                var settings = SettingsLoader.Load(login, false);
                return settings != null && !string.IsNullOrWhiteSpace(settings.IntermediateDatabaseConnectionString);
            }
            catch (Exception ex)
            {
                // Any failure while loading settings is logged and hides the action instead of
                // propagating.
                ImportContext.WriteLog(ex.Message);
                return false;
            }
        }
    }
}
