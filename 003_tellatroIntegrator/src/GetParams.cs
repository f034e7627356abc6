using System;

namespace tellatro.Integrator
{
    /// <summary>Interfejs integratora. Określa stałe parametry żądania pobierania danych przez AdaptersManager.</summary>
    public class GetParams : BaseParams
    {
        public GetParams()
        {
            // Gives 100 rows per response when the caller leaves RowCount unset. ResultDataFormat
            // defaults to 1 through its initializer and is later cast to the ResultDataFormat
            // enum.
            this.RowCount = 100;
        }

        /// <summary>Warunek filtrujący pobierane rekordy.</summary>
        public string Condition { get; set; }

        /// <summary>Maksymalna ilość rekordów w odpowiedzi.</summary>
        public int RowCount { get; set; }

        /// <summary>Data, od której pobierane są zmiany.</summary>
        public DateTime LastDate { get; set; }

        /// <summary>Id ostatnio przetworzonego wiersza.</summary>
        public int LastId { get; set; }

        /// <summary>Typ przetwarzania.</summary>
        public int Search { get; set; }

        /// <summary>Nazwa akcji.</summary>
        public string ActionName { get; set; }

        /// <summary>Format danych w odpowiedzi.</summary>
        public int ResultDataFormat { get; set; } = 1;
    }
}
