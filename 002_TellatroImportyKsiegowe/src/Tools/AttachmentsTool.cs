/*
 * Copies an import item's attachments onto a GuidedRow as database file attachments, gunzipping
 * data flagged as compressed. Compress and Decompress are the GZip helpers for this, and they work
 * entirely in memory.
 */
namespace Tellatro.ImportyKsiegowe.Tools
{
    using Tellatro.ImportyKsiegowe.ImportItems;
    using Soneta.Business;
    using Soneta.Business.Db;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using Attachment = Tellatro.ImportyKsiegowe.ImportItems.Attachment;

    public static class AttachmentsTool
    {
        public static void Add(GuidedRow row, ImportItem item)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // No attachment list means nothing to add; a null entry inside the list throws from
            // the private Add.
            IEnumerable<Attachment> attachments = item.Attachments;
            if (attachments == null)
            {
                return;
            }

            foreach (var attachment in attachments)
            {
                Add(row, attachment);
            }
        }

        public static byte[] Compress(byte[] bytesIn)
        {
            if (bytesIn == null)
            {
                throw new ArgumentNullException("bytesIn");
            }

            byte[] bytes;
            using (var src = new MemoryStream(bytesIn))
            using (var dest = new MemoryStream())
            {
                // The GZipStream must be closed before dest.ToArray so it writes its final block
                // and footer. Closing it also closes dest, and MemoryStream.ToArray still works
                // after that.
                using (var zip = new GZipStream(dest, CompressionMode.Compress))
                {
                    src.CopyTo(zip);
                    zip.Close();
                }

                bytes = dest.ToArray();
                dest.Close();
            }

            return bytes;
        }

        public static byte[] Decompress(byte[] bytesIn)
        {
            if (bytesIn == null)
            {
                throw new ArgumentNullException("bytesIn");
            }

            byte[] bytes;
            using (var src = new MemoryStream(bytesIn))
            using (var zip = new GZipStream(src, CompressionMode.Decompress))
            {
                using (var uncompressedStream = new MemoryStream())
                {
                    // Reads the whole decompressed payload; input that is not GZip data throws
                    // from the stream.
                    zip.CopyTo(uncompressedStream);
                    bytes = uncompressedStream.ToArray();
                    uncompressedStream.Close();
                }

                src.Close();
            }

            return bytes;
        }

        private static void Add(GuidedRow row, Attachment attachment)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (attachment == null)
            {
                throw new ArgumentNullException("attachment");
            }

            // Each attachment becomes a new File-type attachment of the row, named after the
            // import attachment and added to the row's session before its content is loaded.
            var dbAttachment = new Soneta.Business.Db.Attachment(row, AttachmentType.File)
            {
                Name = attachment.Name
            };

            row.Session.AddRow(dbAttachment);

            // Compressed data is expanded first; null Data throws an ArgumentNullException on
            // either path.
            using (var memoryStream = new MemoryStream(attachment.IsCompressed ? Decompress(attachment.Data) : attachment.Data))
            {
                dbAttachment.LoadFromStream(memoryStream);
                memoryStream.Close();
            }
        }
    }
}
