/*
 * Turns text, a stream, a file path or a NamedStream into an IImportResult by wrapping the data in
 * a reader and running a new Importer with the shared params. Streams are read by the subclass's
 * CreateReader, while raw text always goes through TellatroTxtReader. Only the path overload
 * touches the file afterwards: it moves the file to Settings.ImportedPath once the result is
 * committed. A NamedStream whose FileName exists on disk takes that path route; otherwise its
 * bytes are imported from memory.
 */
using System;
using System.IO;
using Tellatro.ImportyKsiegowe.TellatroTxt;
using Tellatro.ImportyKsiegowe.Interfaces;
using Tellatro.ImportyKsiegowe.Tools;

namespace Tellatro.ImportyKsiegowe
{
    public abstract class FileImporter
    {
        private readonly ImportParams _params;

        protected FileImporter(ImportParams @params)
        {
            _params = @params;
        }

        /// <summary>
        /// The text is always parsed as tellatroTXT, whatever CreateReader a subclass provides.
        /// </summary>
        public IImportResult Import(string txt, ISourceInfo sourceInfo)
        {
            if (txt == null)
            {
                throw new ArgumentNullException("stream");
            }

            IImportResult result;
            using (var reader = new TellatroTxtReader(txt) { SourceInfo = sourceInfo })
            {
                result = new Importer(_params).Import(reader);
            }

            return result;
        }

        /// <summary>
        /// The file is opened read-only and closed before the move; an uncommitted import leaves
        /// the file where it was.
        /// </summary>
        public IImportResult Import(string filePath)
        {
            IImportResult result;
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                result = Import(fileStream, new FileSourceInfo(filePath));
                fileStream.Close();
            }

            if (result.IsCommited)
            {
                FileMover.Move(filePath, _params.Settings.ImportedPath);
            }

            return result;
        }

        /// <summary>
        /// The reader is disposed once Importer.Import returns, so all items are read within that
        /// call.
        /// </summary>
        public IImportResult Import(Stream stream, ISourceInfo fileSourceInfo)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            IImportResult result;
            using (var reader = CreateReader(stream, fileSourceInfo))
            {
                result = new Importer(_params).Import(reader);
            }

            return result;
        }

        protected abstract IImportReader CreateReader(Stream stream, ISourceInfo sourceInfo);

        /// <summary>
        /// If FileName names an existing file, the path overload is used so that a committed file
        /// gets moved; otherwise the bytes are imported from memory.
        /// </summary>
        public IImportResult Import(Soneta.Business.NamedStream namedStream)
        {
            if (namedStream == null) throw new ArgumentNullException("namedStream");

            var fileName = namedStream.FileName;
            if (File.Exists(fileName))
            {
                namedStream.GetData();
                return Import(fileName);
            }

            return Import(namedStream.GetData(), new FileSourceInfo(fileName));
        }

        private IImportResult Import(byte[] buffer, ISourceInfo fileSourceInfo)
        {
            IImportResult result;
            using (var memoryStream = new MemoryStream(buffer))
            {
                result = Import(memoryStream, fileSourceInfo);
                memoryStream.Close();
            }

            return result;
        }
    }

    /// <summary>
    /// Name holds the path it was given, and Id is always 0.
    /// </summary>
    internal class FileSourceInfo : ISourceInfo
    {
        public FileSourceInfo(string filePath)
        {
            Name = filePath;
        }

        public string Name { get; private set; }
        public int Id { get { return 0; } }
    }
}
