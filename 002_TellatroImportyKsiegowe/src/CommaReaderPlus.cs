using Soneta.EI;
using System;

namespace Tellatro.ImportyKsiegowe
{
    /// <summary>
    /// Klasa rozszerzająca funkcjonalność klasy CommaReader.
    /// </summary>
    public class CommaReaderPlus : CommaReader
    {
        /// <summary>
        /// Konstruktor tworzy nową instancję klasy <see cref="CommaReaderPlus"/> typu.
        /// </summary>
        /// <param name="line">Wiersz tellatroTXT do przetworzenia.</param>
        public CommaReaderPlus(String line) : base(line) { }

        /// <summary>
        /// Konstruktor tworzy nową instancję klasy <see cref="CommaReaderPlus"/> typu.
        /// </summary>
        /// <param name="line">Wiersz tellatroTXT do przetworzenia.</param>
        /// <param name="commaChar">Znak separatora pól w talicy wiersza.</param>
        public CommaReaderPlus(String line, Char commaChar) : base(line, commaChar) { }

        /// <summary>
        /// Metoda zwraca wartość pola wiersza jako wartość tekstową.
        /// </summary>
        /// <returns>Tekst pobrany z pola.</returns>
        public new String ReadString()
        {
            // The base reader's null is passed through so that an absent field stays distinct from
            // an empty one.
            String txt = base.ReadString();
            if (txt == null)
            {
                return null;
            }
            // Unescapes in this order: "\r" and "\n" first, then a doubled backslash to one; for
            // example "a\\nb" becomes "a", newline, "b".
            return txt.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\\\", "\\");
        }
    }
}
