/*
 * Imports every file that a subclass selects from a directory, one at a time, through a single
 * FileImporter, and collects one result per file. A file that throws is logged and skipped, so the
 * list can be shorter than the file count. The parameterless overload takes the directory from
 * Settings.ImportPath.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Soneta.Business;
using System.IO;
using Tellatro.ImportyKsiegowe.Interfaces;

namespace Tellatro.ImportyKsiegowe
{
    public abstract class DirectoryImporter
    {
        protected readonly ImportParams Params;
        protected abstract FileInfo[] GetFileInfos(DirectoryInfo directoryInfo);
        protected abstract FileImporter CreateFileImporter();

        protected DirectoryImporter(ImportParams @params)
        {
            Params = @params;
        }

        public List<IImportResult> Import()
        {
            return Import(Params.Settings.ImportPath);
        }

        /// <summary>
        /// A blank path gives ArgumentOutOfRangeException, and a directory with no matching files
        /// gives an Exception naming its full path.
        /// </summary>
        public List<IImportResult> Import(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentOutOfRangeException("path");
            }

            var directoryInfo = new DirectoryInfo(path);
            var filesInfo = GetFileInfos(directoryInfo);
            if (filesInfo.Length == 0)
            {
                throw new Exception(string.Format("Lokalizacja {0} nie posiada odpowiednich plików", directoryInfo.FullName));
            }

            int done = 0;
            int count = filesInfo.Length;

            var log = new Log("Progress");
            var fileImporter = CreateFileImporter();
            var results = new List<IImportResult>(count);

            foreach (var fileInfo in filesInfo)
            {
                log.WriteLine("Przetwarzanie pliku {0}", fileInfo.Name);
                // The counter is raised before the division, so with 3 files the values written
                // are 33, 66 and 100 (integer division).
                Trace.Write(++done * 100 / count, "Progress");
                try
                {
                    // A file that fails adds nothing to results; its error message goes only to
                    // the import log.
                    results.Add(fileImporter.Import(fileInfo.FullName));
                }
                catch (Exception e)
                {
                    ImportContext.WriteLog("Błąd importu pliku {0}: {1}", fileInfo.FullName, e.Message);
                }
            }

            return results;
        }
    }
}
