using System.Collections;
using System.Linq;
using System.Reflection;

namespace tellatro.e_Sklepy.Helpers
{
    public static class ObjectHelper
    {
        /// <summary>
        /// Copies public instance properties, skipping null values and empty lists, so they do not
        /// overwrite data already in the destination.
        /// </summary>
        public static void CopyNotNullProperties<T>(this T source, T destination)
        {
            var type = typeof(T);

            var props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).ToArray();

            foreach (var pr in props)
            {
                var value = pr.GetValue(source);
                if (value is IList enumerable && enumerable.Count == 0)
                    continue;
                if (value == null)
                    continue;
                pr.SetValue(destination, value);
            }
        }
    }
}
