/*
 * Copies every public instance property value from source to destination, but keeps the
 * destination's own value wherever the source value is null or an empty list.
 */
using System.Collections;
using System.Linq;
using System.Reflection;

namespace tellatro.e_Sklepy.Helpers
{
    public static class ObjectHelper
    {
        public static void CopyNotNullProperties<T>(this T source, T destination)
        {
            var type = typeof(T);

            // Properties are read from the static type T, so members that exist only on a derived
            // runtime type are not copied.
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).ToArray();

            foreach (var property in properties)
            {
                var value = property.GetValue(source);
                if (value is IList enumerable && enumerable.Count == 0)
                    continue;
                if (value == null)
                    continue;
                property.SetValue(destination, value);
            }
        }
    }
}
