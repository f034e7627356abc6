/*
 * Splits a list into consecutive chunks of at most size items by grouping on index / size; five
 * items with size 2 give chunks of 2, 2 and 1.
 */
namespace tellatro.e_Sklepy.Helpers
{
    using System.Collections.Generic;
    using System.Linq;

    public static class ListExtensions
    {
        public static List<List<T>> Split<T>(this List<T> source, int size)
        {
            return source.Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / size)
                .Select(x => x.Select(v => v.Value).ToList()).ToList();
        }
    }
}
