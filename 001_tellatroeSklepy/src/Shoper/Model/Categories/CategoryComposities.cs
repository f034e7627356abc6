/*
 * The top-level list of tree nodes that CategoryFactory.GetCategoryTree returns.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Model.Categories
{
    public class CategoryComposities: List<CategoryComposite>, IShoperFactoryEntity
    {

    }
}
