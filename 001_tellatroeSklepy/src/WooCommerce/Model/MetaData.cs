/*
 * Key/value pair with an optional numeric id; value is typed object, so it can hold any kind of
 * value.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class MetaData
    {
        public int? id { get; set; }
        public string key { get; set; }
        public object value { get; set; }
    }
}
