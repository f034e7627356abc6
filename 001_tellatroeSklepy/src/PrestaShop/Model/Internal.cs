/*
 * Carries an id, parent id, value and path, all as plain strings.
 */
namespace tellatro.e_Sklepy.PrestaShop.Model
{
    public class Internal
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Value { get; set; }
        public string Path { get; set; }
    }
}
