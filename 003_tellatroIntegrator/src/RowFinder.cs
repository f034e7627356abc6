using Soneta.Business;

namespace tellatro.Integrator
{
    internal class RowFinder
    {
        /// <summary>Metoda ustawia wiersz na podany w parametrze lastId. 
        /// Znając id ostatnie przetworzonego wiersza można zacząć od następnego. 
        /// Wiersz wyszukiwany jest po Id w podanej tabeli.</summary>
        /// <param name="table">Tabela, w której szukane jest id do ustawienia.</param>
        /// <param name="lastId">Id ostatnio przetworzonego wiersza.</param>
        /// <returns>Wiersz o podanym id z podanej tabeli lub null.</returns>
        internal static Row Find(Table table, int lastId)
        {
            // Ids below 1 mean no resume point. The null result is passed to GetNext as the
            // starting row.
            if (lastId < 1) return null;
            Row row = null;
            // Any lookup exception yields null, so paging starts again from the beginning.
            try
            {
                row = table[lastId];
            }
            catch{}
            return row;
        }
    }
}
