/*
 * Global product attribute as exchanged through products/attributes, plus two members that are
 * never serialized to or from JSON: a Guid and a list of its terms.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.WooCommerce.Model.Products
{
    public class ProductAttribute : IWooCommerceEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string slug { get; set; }
        public string order_by { get; set; }
        public bool? has_archives { get; set; }

        [JsonIgnore]
        public Guid Guid { get; set; }
        [JsonIgnore]
        public List<ProductAttributeTerm> Terms { get; set; }
    }
}
