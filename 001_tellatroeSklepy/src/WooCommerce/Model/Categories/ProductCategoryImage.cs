/*
 * Image attached to a category, with a nullable id and nullable local and GMT dates so that absent
 * values stay null; src, name and alt are strings.
 */
using System;

namespace tellatro.e_Sklepy.WooCommerce.Model.Categories
{
    public class ProductCategoryImage
    {
        public int? id { get; set; }
        public DateTime? date_created { get; set; }
        public DateTime? date_created_gmt { get; set; }
        public DateTime? date_modified { get; set; }
        public DateTime? date_modified_gmt { get; set; }
        public string src { get; set; }
        public string name { get; set; }
        public string alt { get; set; }
    }
}
