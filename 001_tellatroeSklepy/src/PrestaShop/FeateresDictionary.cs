using System;
using System.Collections.Generic;
using System.Linq;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using language = tellatro.e_Sklepy.PrestaShop.Model.AuxEntities.language;

namespace tellatro.e_Sklepy.Services
{
    /// <summary>
    /// Finds the shop's value of a feature by its text, or creates it. The values of each feature
    /// are read once and kept, together with the ones created here.
    /// </summary>
    public class FeateresDictionary
    {
        private readonly ProductFeatureFactory _featureFactory;
        private readonly ProductFeatureValueFactory _valueFactory;
        private readonly Dictionary<long, List<product_feature_value>> _values = new Dictionary<long, List<product_feature_value>>();

        public FeateresDictionary(ProductFeatureFactory featureFactory, ProductFeatureValueFactory valueFactory)
        {
            _featureFactory = featureFactory;
            _valueFactory = valueFactory;
        }

        /// <summary>
        /// A value matches when its text in any language equals the given one (surrounding spaces
        /// ignored). A new value gets the text in every language the feature's name has.
        /// </summary>
        public product_feature_value Get(product_feature feature, string text)
        {
            var featureId = feature.id.GetValueOrDefault();
            var wanted = (text ?? string.Empty).Trim();
            if (!_values.TryGetValue(featureId, out var values))
                _values[featureId] = values = _valueFactory.GetByFilter(new Dictionary<string, string> { { "id_feature", featureId.ToString() } });

            var found = values.FirstOrDefault(v => v.value.Any(l => string.Equals((l.Value ?? string.Empty).Trim(), wanted, StringComparison.Ordinal)));
            if (found != null)
                return found;

            var languages = feature.name.Select(l => l.id).Distinct().ToList();
            if (languages.Count == 0)
                languages.Add(1);
            var created = _valueFactory.Add(new product_feature_value
            {
                id_feature = featureId,
                custom = 0,
                value = languages.Select(id => new language(id, wanted)).ToList()
            });
            values.Add(created);
            return created;
        }
    }
}
