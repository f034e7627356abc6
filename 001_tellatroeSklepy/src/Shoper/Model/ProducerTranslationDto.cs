/*
 * Per-language producer texts for SEO and description; the empty DefaultValue on every string lets
 * XmlSerializer, or Newtonsoft set to ignore defaults, skip empty values.
 */
using System.ComponentModel;

namespace tellatro.e_Sklepy.Shoper.Model
{
    public class ProducerTranslationDto
    {
        [DefaultValue("")]
        public string seo_title { get; set; }

        [DefaultValue("")]
        public string seo_description { get; set; }

        [DefaultValue("")]
        public string seo_keywords { get; set; }

        [DefaultValue("")]
        public string seo_url { get; set; }

        [DefaultValue("")]
        public string description { get; set; }
    }
}
