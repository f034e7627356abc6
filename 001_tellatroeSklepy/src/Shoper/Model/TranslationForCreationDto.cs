/*
 * Per-language product texts and SEO fields, used as values in the translations dictionaries keyed
 * by string. Every field defaults to an empty string, so serializers can skip unset values.
 */
using System.ComponentModel;

namespace tellatro.e_Sklepy.Shoper.Model
{
    public class TranslationForCreationDto
    {
        [DefaultValue("")]
        public string name { get; set; }
        [DefaultValue("")]
        public string description { get; set; }
        [DefaultValue("")]
        public string short_description { get; set; }
        /// <summary>
        /// Held as a string, not a bool.
        /// </summary>
        [DefaultValue("")]
        public string active { get; set; }

        [DefaultValue("")]
        public string seo_title { get; set; }

        [DefaultValue("")]
        public string seo_description { get; set; }

        [DefaultValue("")]
        public string seo_keywords { get; set; }

        [DefaultValue("")]
        public string seo_url { get; set; }
    }
}
