/*
 * Wraps a list of SubCategory objects so they travel as one object.
 */
using System.Collections.Generic;

namespace LorvaDor.Models
{
    public class SubCategoriesModel
    {
        public List<SubCategory> lstSubcategories { get; set; }
    }
}
