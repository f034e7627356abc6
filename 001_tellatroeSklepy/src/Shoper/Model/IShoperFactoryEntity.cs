namespace tellatro.e_Sklepy.Shoper.Model
{
    /// <summary>
    /// Marker for the types that the Shoper factories read and write.
    /// </summary>
    public interface IShoperFactoryEntity
    {
    }
}
