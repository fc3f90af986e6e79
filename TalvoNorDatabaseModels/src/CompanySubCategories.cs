/*
 * CompanySubCategories entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanySubCategories
    {
        [Key]
        public long CompanySubCategoriesId { get; set; }
    }
}
