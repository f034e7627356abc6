/*
 * Identifies an import source by name and numeric id.
 */
namespace Tellatro.ImportyKsiegowe.Interfaces
{
    public interface ISourceInfo
    {
        string Name { get; }
        int Id { get; }
    }
}
