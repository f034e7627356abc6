/*
 * Exposes a session action that imports the tellatro text files of the configured folder through
 * TellatroTxtDirectoryImporter and then creates a Log named Import księgowy.
 */
namespace Tellatro.ImportyKsiegowe.TellatroTxt
{
    using System;
    using ImportSettings;
    using Soneta.Business;
    using Soneta.Business.App;
    using Soneta.Business.UI;

    public class TellatroTxtDirectoryImportWorker
    {
        private readonly Context _context;

        public TellatroTxtDirectoryImportWorker(Context context)
        {
            // A null context is refused at once.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            this._context = context;
        }

        [Action("Importuj tellatroTXT (katalog)...", Target = ActionTarget.SessionOnly, Mode = ActionMode.SingleSession | ActionMode.ConfirmFinished | ActionMode.Progress, Icon = ActionIcon.Import, Priority = 1000)]
        public void Import()
        {
            new TellatroTxtDirectoryImporter(new ImportParams(this._context, null)).Import();
            new Log("Import księgowy", true);
        }

        /// <summary>
        /// The action counts as visible only when the settings load and hold a non-blank
        /// ImportPath. Null settings give false.
        /// </summary>
        public static bool IsVisibleImport(Login login)
        {
            var settings = SettingsLoader.Load(login, false);
            return settings != null && !string.IsNullOrWhiteSpace(settings.ImportPath);
        }
    }
}
