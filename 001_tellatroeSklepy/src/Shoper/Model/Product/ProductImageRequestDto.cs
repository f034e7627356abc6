/*
 * Groups images with a product id and a Guid string, the same key ProductForCreationDto carries.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class ProductImageRequestDto
    {
        public int ProductId { get; set; }
        public string Guid { get; set; }
        public List<ImageRequestDto> Images { get; set; }
    }
}
