using System;

namespace tellatro.Integrator
{
    /// <summary>Klasa służąca do przechowywania aktualnego stanu podczas procesu getowania.</summary>
    public class LastInfo
    {
        /// <summary>
        /// Defaults describe the state before any row is processed: Id 0, Date MinValue, End false.
        /// </summary>
        public LastInfo()
        {
            this.Id = 0;
            this.Date = DateTime.MinValue;
            this.End = false;
        }

        /// <summary>Id ostatnio przetworzonego wiersza.</summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Set only by ChangedRowsProvider. The other providers leave it at MinValue.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>Określa czy nie ma już więcej wierszy do przetworzenia.</summary>
        public bool End { get; set; }
    }
}
