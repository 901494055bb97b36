/*
 * Reads, updates and clears the stored list of categories, each described by ICategoryInfo.
 */
using System.Collections.Generic;


namespace KillerService
{
    public interface ICategoriesManager
    {
        bool GetCategoryList(out List<ICategoryInfo> listCategoryInfo);
        bool UpdateCategory(ICategoryInfo categoryInfo);
        bool ClearCategories();
    }
}
