/*
 * Image of a product with its source, name, alt text, position, and a nullable id and dates.
 */
using Newtonsoft.Json;
using System;

namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductImage
    {
        public int? id { get; set; }
        public DateTime? date_created { get; set; }
        public DateTime? date_created_gmt { get; set; }
        public DateTime? date_modified { get; set; }
        public DateTime? date_modified_gmt { get; set; }
        public string src { get; set; }
        public string name { get; set; }
        public string alt { get; set; }
        public int? position { get; set; }
        /// <summary>
        /// content is ignored in JSON, so it is never sent to or read from the API and is set only
        /// in code.
        /// </summary>
        [JsonIgnore]
        public string content { get; set; }

    }
}
