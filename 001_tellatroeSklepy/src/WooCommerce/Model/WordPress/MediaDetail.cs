/*
 * One rendered size of a media file: file name, width, height, MIME type and source URL.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.WordPress
{
    public class MediaDetail
    {
        public string file { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string mime_type { get; set; }
        public string source_url { get; set; }
    }
}
