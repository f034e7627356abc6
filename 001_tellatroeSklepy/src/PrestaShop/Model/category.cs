using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A product category (resource categories). Names and link rewrites are kept per language.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class category : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_parent { get; set; }
        public int active { get; set; }
        public int is_root_category { get; set; }

        [XmlArrayItem("language")]
        public List<language> name { get; set; } = new List<language>();

        [XmlArrayItem("language")]
        public List<language> link_rewrite { get; set; } = new List<language>();

        /// <summary>
        /// Adds the friendly URL part for a language. The shop accepts only letters, digits and
        /// dashes, so the text is reduced to those, e.g. "Buty męskie" gives "buty-meskie".
        /// </summary>
        public void AddLinkRewrite(language language)
        {
            var text = (language.Value ?? string.Empty).ToLowerInvariant().Replace('ł', 'l').Normalize(NormalizationForm.FormD);
            var slug = new StringBuilder();
            foreach (var c in text.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark))
                slug.Append(c < 128 && char.IsLetterOrDigit(c) ? c : '-');
            var value = string.Join("-", slug.ToString().Split(new[] { '-' }, System.StringSplitOptions.RemoveEmptyEntries));
            link_rewrite.Add(new language(language.id, value.Length > 0 ? value : "kategoria"));
        }
    }
}
