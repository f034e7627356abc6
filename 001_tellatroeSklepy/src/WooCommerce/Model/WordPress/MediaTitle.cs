/*
 * Media title in its raw and rendered string forms.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.WordPress
{
    public class MediaTitle
    {
        public string raw { get; set; }
        public string rendered { get; set; }
    }
}
