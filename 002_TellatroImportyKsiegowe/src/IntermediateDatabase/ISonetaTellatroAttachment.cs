/*
 * Describes one attachment row, linked to its data row through DataID.
 */
namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public interface ISonetaTellatroAttachment
    {
        int DataID { get; set; }

        byte[] Attachment { get; set; }

        string Name { get; set; }

        string AttName { get; set; }

        /// <summary>
        /// The reader treats only the value 1 as compressed.
        /// </summary>
        int IsCompressed { get; set; }

        int AttID { get; set; }
    }
}
