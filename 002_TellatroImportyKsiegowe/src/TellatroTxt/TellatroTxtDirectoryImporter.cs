/*
 * Adapts DirectoryImporter to tellatro text files. The file importers it creates are
 * TellatroTxtFileImporter instances that share this importer's Params.
 */
namespace Tellatro.ImportyKsiegowe.TellatroTxt
{
    using System.IO;
    using ImportSettings;
    using Interfaces;
    using Soneta.Business;
    using Soneta.Business.App;
    using Soneta.Business.UI;
    using Soneta.Tools;

    /// <summary>
    /// Imports every .txt file of a folder, each through a TellatroTxtFileImporter.
    /// </summary>
    public sealed class TellatroTxtDirectoryImporter : DirectoryImporter
    {
        public TellatroTxtDirectoryImporter(ImportParams @params) : base(@params)
        {
        }

        protected override FileImporter CreateFileImporter()
        {
            return new TellatroTxtFileImporter(this.Params);
        }

        protected override FileInfo[] GetFileInfos(DirectoryInfo directoryInfo)
        {
            // The search covers only the top folder, not its subfolders, and returns files in no
            // guaranteed order.
            return directoryInfo.GetFiles("*.txt");
        }
    }
}
