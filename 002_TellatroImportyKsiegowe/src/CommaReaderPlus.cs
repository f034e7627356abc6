using Soneta.EI;
using System;
using System.Text.RegularExpressions;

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
            // Unescapes in one pass from the left: "\r" and "\n" become line breaks and a doubled
            // backslash becomes one; for example the text a\\nb becomes "a", backslash, "n", "b".
            return Regex.Replace(txt, @"\\[\\rn]", m => m.Value == "\\r" ? "\r" : m.Value == "\\n" ? "\n" : "\\");
        }
    }
}
