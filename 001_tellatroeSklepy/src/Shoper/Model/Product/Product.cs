namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    /// <summary>
    /// Default entity of the products resource; the calls that read or write products name their
    /// own DTOs.
    /// </summary>
    public class Product : IShoperFactoryEntity
    {
    }
}
