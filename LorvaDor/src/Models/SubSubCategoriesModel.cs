/*
 * Wraps a list of SubSubCategory objects so they travel as one object.
 */
using System.Collections.Generic;

namespace LorvaDor.Models
{
    public class SubSubCategoriesModel
    {
        public List<SubSubCategory> lstsubsubCategories { get; set; }
    }
}
