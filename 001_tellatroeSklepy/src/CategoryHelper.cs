/*
 * Lists every value in a tree together with a path built from the names of the nodes above it,
 * walking the tree depth-first with an explicit stack instead of recursion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tellatro.e_Sklepy
{
    public static class CategoryHelper
    {
        public static IEnumerable<Tuple<TValue, string>> TraverseValuesWithPaths<T, TValue>(this IEnumerable<T> items,
            Func<T, IEnumerable<T>> childSelector, Func<T, IEnumerable<TValue>> valueSelector,
            Func<T, string> childNameSelector, Func<TValue, string> valueNameSelector, string pathStart = null,
            string separator = null)
        {
            // A null pathStart or separator joins as an empty string, so with pathStart null and
            // separator "\" a top item named "A" gets the path "\A".
            Func<string, string, string> pathCombine = (path, name) => path + separator + name;
            // The stack is filled in item order, so the last top-level item is popped first and
            // results come out in reverse sibling order.
            var stack = new Stack<Tuple<T, string>>(items.Select(i => new Tuple<T, string>(i,
                pathCombine(pathStart, childNameSelector(i)))));

            while (stack.Any())
            {
                var next = stack.Pop();

                // A node's children are pushed before its values are yielded, and each child's
                // path extends this node's path.
                foreach (var child in childSelector(next.Item1))
                {
                    stack.Push(new Tuple<T, string>(child, pathCombine(next.Item2, childNameSelector(child))));
                }

                var values = valueSelector(next.Item1);
                if (values != null)
                {
                    foreach (var value in values)
                    {
                        // An empty value name leaves the path ending in the separator.
                        yield return new Tuple<TValue, string>(value, pathCombine(next.Item2, valueNameSelector(value)));
                    }
                }
            }
        }
    }
}
