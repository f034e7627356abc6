namespace tellatro.Integrator
{
    /// <summary>Fabryka obiektów konwertujących dane w addinie w zależności od typu klienta.</summary>
    internal class RowConverterFactory
    {
        /// <summary>Metoda fabryczna zwracająca konwerter dla danego klienta.</summary>
        /// <returns>Instancja konwertera przetwarzającego dane w addinie.</returns>
        public static IRowConverter GetConverter(BaseParams pars, LastInfo lastInfo)
        {
            IRowConverter converter;

            // Local requests get objects back unserialized. All others get XML strings from
            // RemoteConverter.
            if (pars.LocalRequest)
            {
                converter = new LocalConverter(pars, lastInfo);
            }
            else
            {
                converter = new RemoteConverter(pars, lastInfo);
            }

            return converter;
        }
    }
}
