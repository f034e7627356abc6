/*
 * A list of categories whose XML root element is named categories.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.WooCommerce.Model.Categories
{
    [XmlRoot("categories")]
    public class CategoryContainer : List<ProductCategory>
    {
    }
}
