/*
 * Holds one attachment's name and bytes; IsCompressed marks gzip-compressed Data.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class Attachment
    {
        public string Name { get; set; }

        public byte[] Data { get; set; }

        public bool IsCompressed { get; set; }
    }
}
