namespace tellatro.Integrator
{
    /// <summary>Fabryka obiektów przetwarzających dane wykorzystywanych w metodzie Get (GetResult)</summary>
    internal class RowProviderFactory
    {
        /// <summary>Fabryka dostawców danych dla przetwarzania.</summary>
        /// <param name="search">Typ przetwarzania. 0 - zapisy, 1 - identyfikatory, 2 - zmiany, 3 - zadania zewnętrzne.</param>
        /// <param name="changed">Czy użyty jest parametr LastDate. Dotyczy tylko search == 0.</param>
        /// <returns>Obiekt dostarczające obiekt do przetworzenia.</returns>
        internal static IRowsProvider GetProvider(int search, bool changed = false)
        {
            IRowsProvider provider;

            // Search 0 with LastDate set reads changes, as Search 2 does. Search 1 and any unknown
            // value fall through to RowsProvider.
            if (search == 0)
            {
                provider = changed ? (IRowsProvider) new ChangedRowsProvider() : new RowsProvider();
            }
            else if (search == 2)
            {
                provider = new ChangedRowsProvider();
            }
            else if (search == 3)
            {
                provider = new TaskRowsProvider();
            }
            else 
            {
                provider = new RowsProvider();
            }

            return provider;
        }
    }
}
