/*
 * Processing states that a row's State property holds as an int.
 */
namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public enum SonetaTellatroDataState
    {
        Exported = 1,
        Imported = 2,
        Rejected = 3,
    }
}
