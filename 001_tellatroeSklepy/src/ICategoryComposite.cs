using System.Collections.Generic;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// A node of a shop's category tree: names and paths by language id, and its subcategories.
    /// </summary>
    internal interface ICategoryComposite
    {
        long Id { get; }

        Dictionary<long, string> Names { get; }

        Dictionary<long, string> Paths { get; }

        ICategoryComposite Parent { get; }

        List<ICategoryComposite> Categories { get; }

        void Add(ICategoryComposite category);

        ICategoryComposite FindCategoryByName(string categoryName);
    }
}
