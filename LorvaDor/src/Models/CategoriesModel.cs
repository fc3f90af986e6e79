/*
 * Wraps a list of Category objects so they travel as one object.
 */
using System.Collections.Generic;

namespace LorvaDor.Models
{
    public class CategoriesModel
    {
        public List<Category> LstCategories { get; set; }
    }
}
