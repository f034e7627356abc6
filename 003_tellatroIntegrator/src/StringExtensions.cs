/*
 * Drops the first lines of a text and rejoins the rest with Environment.NewLine.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace tellatro.Integrator
{
    public static class StringExtensions
    {
        public static string RemoveFirstLines(string text, int count)
        {
            // Example: "a\r\nb\nc" with count 1 gives "b" and "c" joined by NewLine.
            var lines = Regex.Split(text, "\r\n|\r|\n").Skip(count);
            return string.Join(Environment.NewLine, lines.ToArray());
        }
    }
}
