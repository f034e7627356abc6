/*
 * Writes one imported feature value onto the row held by the import context, and always returns
 * null. The feature name comes from a Features mapping for the row's table, or else from the
 * DefinicjaCechyCategory translation. Values for features referencing Kontrahenci are resolved
 * through Kontrahent.Znajdz; other values are converted from text by the feature type's
 * TypeConverter.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using Soneta.Business;
    using System;
    using System.ComponentModel;

    public class Cecha : ImportItem
    {
        public string Definicja { get; set; }

        public string Wartosc { get; set; }

        public Cecha()
            : base(ImportItemType.Cecha)
        {
        }

        public override bool ForceSave
        {
            get { return false; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        public override Row Import(ImportContext context)
        {
            var source = context.BusinessContext.Row;
            if (source == null)
            {
                throw new ArgumentOutOfRangeException("context", "Kontekst importu nie posiada obiektu typu Row");
            }

            string featureName;
            // A mapping found with an empty target name means the feature is skipped; with no
            // mapping at all, featureName stays null and is translated below.
            if (context.Settings.MapFeature(source.Table.Name, this.Definicja, out featureName) &&
                string.IsNullOrEmpty(featureName))
            {
                return null;
            }

            if (string.IsNullOrEmpty(featureName))
            {
                featureName = context.Settings.Translate(ImportSettings.Settings.DefinicjaCechyCategory, this.Definicja);
            }

            var featureDefinition = source.Features.Definitions[featureName, true];
            if (featureDefinition.TypeNumber == FeatureTypeNumber.ReferenceToRow &&
                featureDefinition.ReferenceTable.TableName == "Kontrahenci")
            {
                source[featureName] = Kontrahent.Znajdz(context, this.Wartosc);
                return null;
            }

            try
            {
                // ConvertFrom uses the current culture. A format error, which number converters
                // wrap as the inner exception, triggers an invariant-culture retry, e.g. 1.5 where
                // the decimal separator is a comma.
                source[featureName] = TypeDescriptor.GetConverter(featureDefinition.FeatureType).ConvertFrom(this.Wartosc);
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FormatException)
                {
                    // InvariantCulture
                    source[featureName] = Convert.ChangeType(TypeDescriptor.GetConverter(featureDefinition.FeatureType).ConvertFromInvariantString(this.Wartosc), featureDefinition.FeatureType);
                }
                else
                {
                    // Any other conversion failure propagates to the caller.
                    throw;
                }
            }

            return null;
        }
    }
}
