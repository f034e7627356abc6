/*
 * Holds a single integer gfx_id and no other image data.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class ImageForDeleteDto : IShoperFactoryEntity
    {
        public int gfx_id { get; set; }
    }
}
