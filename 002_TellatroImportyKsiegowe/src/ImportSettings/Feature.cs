/*
 * One feature-name mapping entry, matched by Settings.MapFeature on table and name.
 */
namespace Tellatro.ImportyKsiegowe.ImportSettings
{
    public class Feature
    {
        public string Tabela;
        public string NazwaCechy;
        public string Mapowanie;
    }
}
