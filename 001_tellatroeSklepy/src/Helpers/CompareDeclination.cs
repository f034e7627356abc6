/*
 * Equality comparer that treats two declinations as equal when their ids match, and hashes by that
 * same id.
 */
using tellatro.e_Sklepy.PrestaShop.Model.FilterEntities;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Helpers
{
    public class CompareDeclination : IEqualityComparer<declination>
    {
        public bool Equals(declination x, declination y)
        {
            return x.id == y.id;
        }

        public int GetHashCode(declination obj)
        {
            return (int)obj.id;
        }
    }
}
