/*
 * Holds the options for creating goods synchronisation tasks: Add and Remove are on by default,
 * Update and stock updates are off. It also defines a plain task record of table, record, external
 * record, action and external system.
 */
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy
{
    [Caption("Utwórz zadania dla towarów")]
    public class CreateSynchronisationTasks
    {
        [Priority(1)]
        [Caption("Dodaj")]
        public bool Add { get; set; } = true;

        [Priority(2)]
        [Caption("Usuń")]
        public bool Remove { get; set; } = true;

        [Priority(3)]
        [Caption("Aktualizuj")]
        public bool Update { get; set; } = false;
        
        /// <summary>
        /// Shares priority 1 with Add.
        /// </summary>
        [Priority(1)]
        [Caption("Aktualizuj stany")]
        public bool UpdateStockInfo { get; set; } = false;
    }

    /// <summary>
    /// All five fields are strings with no defaults, so any field left unset is null.
    /// </summary>
    public class ZadanieSynchronizacji
    {
        public string Tabela { get; set; }
        public string Zapis { get; set; }
        public string ZapisZewn { get; set; }
        public string Akcja { get; set; }
        public string SystemZewn { get; set; }
    }
}
