/*
 * Reads and creates shop categories. GetAllCategories pages through the unfiltered list,
 * GetCategoryTree fetches the nested id tree from a separate resource, GetById fetches one
 * category, and CreateCategory posts a new one. The tree holds only ids and children, so callers
 * must attach Category and ParentComposite to each node before they read CategoryComposite.Path.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Categories;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    using Category = tellatro.e_Sklepy.Shoper.Model.Categories.Category;

    public class CategoryFactory : ShoperGenericFactory<ListResponse<Category>>
    {
        public CategoryFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public IEnumerable<Category> GetAllCategories(string accessToken)
        {
            List<Category> resultList = new List<Category>();
            bool hasNextPage = true;
            int pageNumber = 1;
            while (hasNextPage)
            {
                // An empty filter string requests every category; paging continues while Pages is
                // greater than the current page number.
                var result = Get(accessToken, "", page: pageNumber);
                resultList.AddRange(result.List);
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }

            return resultList;
        }

        public CategoryComposities GetCategoryTree(string accessToken)
        {
            // Uses a fixed path rather than EntityName, because the tree is served by a different
            // endpoint.
            var request = new RestRequest("categories-tree", Method.GET);
            return Execute<CategoryComposities>(request, accessToken);
        }

        public Category GetById(int id, string accessToken)
        {
            var request = new RestRequest(EntityName + "/" + id, Method.GET);
            return Execute<Category>(request, accessToken);
        }

        public int CreateCategory(CategoryForCreationDto category, string accessToken)
        {
            return Post<int>(accessToken, category);
        }

        protected override string EntityName => "categories";
    }
}
