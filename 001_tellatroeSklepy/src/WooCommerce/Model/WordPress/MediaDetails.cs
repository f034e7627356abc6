/*
 * Full-size width, height and file of a media item, plus its other sizes keyed by size name.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy.WooCommerce.Model.WordPress
{
    public class MediaDetails
    {
        public int width { get; set; }
        public int height { get; set; }
        public string file { get; set; }
        public Dictionary<string, MediaDetail> sizes { get; set; }
    }
}
