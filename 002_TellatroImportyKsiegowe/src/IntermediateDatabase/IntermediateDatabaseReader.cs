/*
 * Adapts one intermediate-database row to the ImportReader interface. The row's format picks an
 * inner reader, and each item that reader returns is given the row's note and attachments. Only
 * the soneta.enovatxt format is handled, so any other format fails while the reader is being
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tellatro.ImportyKsiegowe.TellatroTxt;
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.Interfaces;
using Soneta.Business;
using Soneta.Core;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public sealed class IntermediateDatabaseReader : ImportReader
    {
        public const string TellatroTxtFormatName = "soneta.enovatxt";

        private readonly IEnumerable<Attachment> _attachments;
        private readonly IImportReader _reader;
        private readonly string _note;


        internal IntermediateDatabaseReader(ISonetaTellatroData data, IEnumerable<ISonetaTellatroAttachment> attachments)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (attachments == null)
                throw new ArgumentNullException("attachments");

            _reader = CreateReader(data);
            _note = data.Note;
            // The Select is deferred, so attachment bytes are copied each time the sequence is
            // enumerated, not here.
            _attachments = attachments.Select(CreateAttachment);
        }

        public override ImportItem Read()
        {
            var item = _reader.Read();

            // A null item ends reading and is passed on without a note or attachments.
            if (item == null)
                return null;

            item.Note = _note;
            item.Attachments = _attachments;

            return item;
        }

        public override void Dispose()
        {
            _reader.Dispose();
        }

        private static IImportReader CreateReader(ISonetaTellatroData data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
          
            // Matching is case-insensitive through ToLower. A null format becomes empty, so it
            // reaches the exception instead of throwing on null.
            switch ((data.DataFormat ?? "").ToLower())
            {
                case TellatroTxtFormatName:
                    // The source info carries this row's ID into the text reader.
                    return new TellatroTxtReader(data.Data) { SourceInfo = new IntermediateDatabaseSourceInfo(data) };
                default:
                    throw new Exception(string.Format("Nieobsługiwany format pola Data bazy pośredniej: {0}", data.DataFormat));
            }
        }

        private static Attachment CreateAttachment(ISonetaTellatroAttachment att)
        {
            return new Attachment
            {
                Name = att.AttName,
                Data = att.Attachment.ToArray(),
                IsCompressed = att.IsCompressed == 1
            };
        }
    }
}
