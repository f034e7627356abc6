namespace tellatro.Integrator
{
    /// <summary>Format wierszy w odpowiedzi Get.</summary>
    public enum ResultDataFormat
    {
        /// <summary>Wiersz jako XML bez deklaracji.</summary>
        Xml = 0,

        /// <summary>Wiersz w sekcji CDATA.</summary>
        CData = 1
    }
}
