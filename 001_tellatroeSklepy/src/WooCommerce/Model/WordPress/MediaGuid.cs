/*
 * Media guid in its rendered and raw string forms.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.WordPress
{
    public class MediaGuid
    {
        public string rendered { get; set; }
        public string raw { get; set; }
    }
}
