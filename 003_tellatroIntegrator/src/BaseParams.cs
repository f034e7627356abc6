namespace tellatro.Integrator
{
    /// <summary>Interfejs integratora. Określa stałe parametry.</summary>
    public class BaseParams
    {
        /// <summary>Nazwa tabeli do odczytu.</summary>
        public string TableName { get; set; }

        /// <summary>Nazwa schematu xml, którym mają być przetworzone rekordy.</summary>
        public string SchemaName { get; set; }

        /// <summary>Przełącznik określający czy żądanie przychodzi za pośrednictwem usług
        /// zewnętrznych (wartość false) czy lokalnie (wartość true)</summary>
        public bool LocalRequest { get; set; }

        /// <summary>Parametr schematu xml</summary>
        public string SchemaParam { get; set; }

        /// <summary>Nazwa systemu zewnętrznego</summary>
        public string ExternalSystem { get; set; }
    }
}
