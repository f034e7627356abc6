using System.Linq;
using RestSharp;
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Product images (images/products/{product}): upload as multipart field "image", delete by
    /// image id.
    /// </summary>
    public class ImageFactory : PrestaFactoryBase
    {
        public ImageFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath)
        {
        }

        /// <summary>
        /// Uploads an image and returns the id the shop gave it.
        /// </summary>
        public long AddProductImage(long productId, byte[] imageBytes)
        {
            var (extension, mime) = Kind(imageBytes);
            var request = new RestRequest($"images/products/{productId}", Method.POST) { AlwaysMultipartFormData = true };
            request.AddFile("image", imageBytes, "image" + extension, mime);
            var element = PrestaXml.Root(Execute(request).Content).Element("image");
            if (element == null)
                throw new PrestaClientException($"POST images/products/{productId}", System.Net.HttpStatusCode.OK, null, "Brak elementu <image> w odpowiedzi.");
            return PrestaXml.Read<image>(element).id;
        }

        public void DeleteProductImage(long productId, long imageId) =>
            Execute(new RestRequest($"images/products/{productId}/{imageId}", Method.DELETE));

        /// <summary>
        /// The shop checks the file's type, so the name and content type follow its first bytes.
        /// </summary>
        private static (string, string) Kind(byte[] bytes)
        {
            bool Starts(params byte[] magic) => bytes.Length >= magic.Length && magic.Select((b, i) => bytes[i] == b).All(x => x);
            if (Starts(0x89, 0x50, 0x4E, 0x47))
                return (".png", "image/png");
            if (Starts(0x47, 0x49, 0x46))
                return (".gif", "image/gif");
            return (".jpg", "image/jpeg");
        }
    }
}
