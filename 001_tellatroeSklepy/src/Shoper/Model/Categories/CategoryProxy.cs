/*
 * Extends the creation DTO with an id, the Internal link, a tree Level and nested child proxies.
 */
using tellatro.e_Sklepy.PrestaShop.Model;
using System;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Model.Categories
{
    public class CategoryProxy : CategoryForCreationDto
    {
        public String Id { get; set; }
        public Internal Internal { get; set; }
        public int Level { get; set; }
        public List<CategoryProxy> Children { get; set; }
    }
}
