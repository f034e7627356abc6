using System.Collections.Generic;
using System.Linq;
using Soneta.Business;

namespace Tellatro.ImportyKsiegowe
{
    public sealed partial class BusinessContext
    {
        /// <summary>
        /// Called when a session ends: cached rows are kept as proxies to be read again in the next
        /// session, and rows rolled back with the session are dropped.
        /// </summary>
        private static void RefreshID<T>(IDictionary<string, object> dictionary) where T : Row
        {
            foreach (var pair in dictionary.ToList())
            {
                var row = pair.Value as T;
                if (row == null)
                    continue;

                if (row.State == RowState.Detached)
                    dictionary.Remove(pair.Key);
                else
                    dictionary[pair.Key] = new RowProxy(row);
            }
        }

        private T ZnajdzWgKodow<T>(IDictionary<string, object> dictionary, string kod) where T : Row
        {
            object value;
            if (kod == null || !dictionary.TryGetValue(kod, out value))
                return null;

            var proxy = value as RowProxy;
            return proxy != null ? proxy.GetRow<T>(_importContext) : (T)value;
        }
    }
}
