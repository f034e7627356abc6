/*
 * WordPress media item with id, dates, guid, slug and size details; its fields are not nullable,
 * so absent values take their type defaults.
 */
using System;

namespace tellatro.e_Sklepy.WooCommerce.Model.WordPress
{
    public class Media
    {
        public int id { get; set; }
        public DateTime date { get; set; }
        public DateTime date_gmt { get; set; }
        public MediaGuid guid { get; set; }
        public string slug { get; set; }
        public MediaDetails media_details { get; set; }
    }
}
