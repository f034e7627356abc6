/*
 * Holds the import configuration deserialized through SerializeBase: behavior flags, paths,
 * category lookup tables and feature-name mappings. Translate looks up per-key overrides in a
 * named category. CheckAccept and CheckAccount use it so that each document definition can
 * override the global accept and pre-posting flags.
 */
namespace Tellatro.ImportyKsiegowe.ImportSettings
{
    using Soneta.Business;
    using Soneta.Business.App;
    using Soneta.Core;
    using Soneta.Tools;
    using System;
    using System.Linq;

    public class Settings : SerializeBase
    {
        public const string OddzialCategory = "Oddział";
        public const string EwidencjaSpCategory = "EwidencjaŚP";
        public const string DefinicjaZaplatyCategory = "Definicja płatności";
        public const string DefinicjaEwidencjiCategory = "Definicja ewidencji";
        public const string OpisEwidencjiCategory = "Opis ewidencji";
        public const string DefinicjaCechyCategory = "Definicja cechy";
        public const string DefinicjaDoZatwierdzaniaCategory = "Definicje do zatwierdzenia";
        public const string DefinicjaDoPredekretacjiCategory = "Definicje do predekretacji";

        public bool AcceptDocumentAfterImport;
        public bool AccountDokumentAfterImport;
        public bool CancelIdentyficationByCode;
        public bool CancelZeroPOZ;
        public Category[] Categories;
        public bool CommitImportIfErrors;
        public Feature[] Features;
        public bool ImportDuplicatedDocuments;
        public string IntermediateDatabaseConnectionString;
        public bool UpdateKontrahent;
        public bool AllowEmployeeWithoutPesel;
        public bool UseContractorDataFromFile;
        public bool EnableScanmed;
        public bool EnableAutostacja;
        public string DefaultODD = "";
        public string EuVATSearchKey = "";
        public string ImportPath = "";
        public string ImportedPath = "";
        public string VATCalculationMethod = "";

        internal bool CheckAccept(DokEwidencji ewid)
        {
            return this.CheckAcceptAccount(ewid, false);
        }

        internal bool CheckAccount(DokEwidencji ewid)
        {
            return this.CheckAcceptAccount(ewid, true);
        }

        /// <summary>
        /// Returns the Value of the first matching Item across categories with that name, in array
        /// order. No categories, no match or a null Value yields key unchanged.
        /// </summary>
        public string Translate(string category, string key)
        {
            if (Categories == null ||
                Categories.Length == 0)
            {
                return key;
            }

            return (from cat in Categories
                    where cat.Name == category
                    from item in cat.Items
                    where item.Key == key
                    select item.Value).FirstOrDefault() ?? key;
        }

        /// <summary>
        /// An empty Tabela matches any table, comparisons ignore case under the current culture,
        /// and the first matching entry wins. Returns true whenever an entry exists, even if its
        /// Mapowanie is empty, which Cecha treats as a skip. No entries or no match give false with
        /// null.
        /// </summary>
        public bool MapFeature(string table, string feature, out string mappedName)
        {
            mappedName = null;
            if (Features == null ||
                Features.Length == 0)
            {
                return false;
            }

            mappedName = (from f in Features
                          where (string.IsNullOrEmpty(f.Tabela)
                          || string.Equals(f.Tabela, table, StringComparison.CurrentCultureIgnoreCase))
                          && string.Equals(f.NazwaCechy, feature, StringComparison.CurrentCultureIgnoreCase)
                          select f.Mapowanie).FirstOrDefault();

            return (mappedName != null);
        }

        /// <summary>
        /// The global flag is the default, and a per-definition category entry can flip it. With
        /// the flag on, only an entry of false in any case turns it off; with it off, only true
        /// turns it on. With no entry, Translate returns the symbol itself, which counts as no
        /// override.
        /// </summary>
        private bool CheckAcceptAccount(DokEwidencji ewid, bool account)
        {
            string category = account ? DefinicjaDoPredekretacjiCategory : DefinicjaDoZatwierdzaniaCategory;
            bool setting = account ? this.AccountDokumentAfterImport : this.AcceptDocumentAfterImport;
            string value = this.Translate(category, ewid.Definicja.Symbol).ToLower();
            if (setting && value != "false")
            {
                return true;
            }
            else if (!setting && value == "true")
            {
                return true;
            }

            return false;
        }
    }
}
