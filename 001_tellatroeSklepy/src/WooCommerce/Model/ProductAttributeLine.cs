/*
 * Attribute as attached to a product: id, name, position, whether it is visible, whether it is
 * used for variations, and its option values as strings.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductAttributeLine
    {
        public int? id { get; set; }
        public string name { get; set; }
        public int? position { get; set; }
        public bool? visible { get; set; }
        public bool? variation { get; set; }
        public List<string> options { get; set; }
    }
}
