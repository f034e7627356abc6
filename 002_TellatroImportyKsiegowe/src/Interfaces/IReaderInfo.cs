/*
 * Describes an item's origin: a text summary and its source.
 */
namespace Tellatro.ImportyKsiegowe.Interfaces
{
    public interface IReaderInfo
    {
        string Info { get; }
        ISourceInfo SourceInfo { get; }
    }
}
