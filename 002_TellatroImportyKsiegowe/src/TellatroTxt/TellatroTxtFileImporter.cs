/*
 * Supplies FileImporter with a TellatroTxtReader over a given stream.
 */
namespace Tellatro.ImportyKsiegowe.TellatroTxt
{
    using System.IO;
    using Interfaces;

    /// <summary>
    /// Reads one stream as a tellatro text file.
    /// </summary>
    public sealed class TellatroTxtFileImporter : FileImporter
    {
        public TellatroTxtFileImporter(ImportParams @params) : base(@params)
        {
        }

        protected override IImportReader CreateReader(Stream stream, ISourceInfo sourceInfo)
        {
            // The source description is set through the initializer, after the reader is built
            // over the stream.
            return new TellatroTxtReader(stream)
                   {
                       SourceInfo = sourceInfo
                   };
        }
    }
}
