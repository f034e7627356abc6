/*
 * Holds an order's rows; the list starts empty, so an order read with an empty or missing
 * order_rows element still gives a non-null list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// The &lt;associations&gt; of an order.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class AssociationsOrder
    {
        [XmlArrayItem("order_row")]
        public List<order_row> order_rows { get; set; } = new List<order_row>();
    }
}
