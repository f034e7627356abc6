namespace tellatro.Integrator
{
    /// <summary>Interfejs integratora. Określa stałe parametry żądania wstawiania danych przez AdaptersManager.</summary>
    public class UpdateParams : BaseParams
    {
        /// <summary>Przekazane dane w formie XML (zserializowany obiekt UpdateParamsData).</summary>
        public string Data { get; set; }

        /// <summary>Nazwa schematu xml do zwrotnego przetworzenia pobranych danych</summary>
        public string ResultSchemaName { get; set; }
    }
}
