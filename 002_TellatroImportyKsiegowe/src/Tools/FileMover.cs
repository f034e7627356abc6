/*
 * Archives a processed file by moving it into a target folder under a timestamped name, logging
 * failures and returning false instead of throwing.
 */
namespace Tellatro.ImportyKsiegowe.Tools
{
    using System;
    using System.IO;

    public static class FileMover
    {
        public static bool Move(string filePath, string importedPath)
        {
            // No target folder configured means no move and no log entry.
            if (string.IsNullOrEmpty(importedPath))
            {
                return false;
            }

            try
            {
                var fi = new FileInfo(filePath);
                fi.MoveTo(Path.Combine(importedPath, CalculateMovedFileName(fi)));
                return true;
            }
            catch (Exception ex)
            {
                ImportContext.WriteLog(
                    @"Błąd automatycznego przenoszenia pliku {0} do folderu {1}: {2}", 
                    filePath, 
                    importedPath, 
                    ex.Message);
                return false;
            }
        }

        private static string CalculateMovedFileName(FileSystemInfo fileInfo)
        {            
            var nameWithoutExtension = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
            // Inserts the local time before the extension, with the hour lacking a leading zero.
            // For example, dane.xml becomes dane_, then date and time, then .xml; a name without
            // an extension is kept whole.
            return string.Format(@"{0}{1:_yyyy-MM-dd_H-mm-ss}{2}", nameWithoutExtension, DateTime.Now, fileInfo.Extension);
        }
    }
}
