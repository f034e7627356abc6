/*
 * Base class for readers that turn a parsed AMS tree into import items. A subclass maps each
 * top-level object to items through GetItems. Read walks the concatenation of those sequences one
 * item at a time and returns null at the end. The reader also acts as its own ISourceInfo, named
 * by the file path, with id 0.
 */
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.Interfaces;
using Soneta.Business;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tellatro.ImportyKsiegowe.AMS
{
    public abstract class AMSReader : IImportReader, ISourceInfo
    {
        private readonly AMSObject amsObject;
        private readonly string filename;

        private IEnumerator<ImportItem> enumerator;
        private Log progressLog;
        private int progressCounter;

        protected abstract IEnumerable<ImportItem> GetItems(AMSObject amsObject);

        protected AMSReader(string filename, AMSObject amsObject)
        {
            this.filename = filename;
            this.amsObject = amsObject;
        }

        public ImportItem Read()
        {
            // Built lazily on the first Read and then shared, so Read and ReadAll continue from
            // the same position. Only the direct children of the given object are passed to
            // GetItems.
            if (enumerator == null)
                enumerator = amsObject.Objects.SelectMany(GetItems).GetEnumerator();

            if (progressLog == null)
                progressLog = new Log("Progress");

            if (!enumerator.MoveNext())
                return null;

            // The counter rises only for items actually returned. Every hundredth item logs the
            // running count, for example 100, then 200.
            if (++progressCounter % 100 == 0)
                progressLog.WriteLine(progressCounter.ToString());

            return enumerator.Current;
        }

        public IEnumerable<ImportItem> ReadAll()
        {
            ImportItem item;
            while ((item = Read()) != null)
                yield return item;
        }

        public void Dispose()
        {
        }

        #region ISourceInfo

        /// <summary>
        /// Returns this instance, so the name is the file path given to the constructor.
        /// </summary>
        public ISourceInfo SourceInfo
        {
            get
            {
                return this;
            }
        }

        string ISourceInfo.Name
        {
            get
            {
                return filename;
            }
        }

        int ISourceInfo.Id
        {
            get
            {
                return 0;
            }
        }

        #endregion

        #region Utils

        protected static Exception GetException(AMSObject amsObj, string exceptionMsg)
        {
            return new Exception($"AMS Reader; Object: ({amsObj.Name}/{amsObj.Line}); {exceptionMsg}");
        }

        protected static Exception GetException(Exception innerException, AMSObject amsObj, string exceptionMsg)
        {
            return new Exception($"AMS Reader; Object: ({amsObj.Name}/{amsObj.Line}); {exceptionMsg}", innerException);
        }

        #endregion
    }
}
