namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    /// <summary>
    /// One language entry of a product as read for mapping.
    /// </summary>
    public class Translation
    {
        public string name { get; set; }
    }
}
