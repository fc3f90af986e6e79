/*
 * CompanyCategories entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanyCategories
    {
        [Key]
        public long CompanyCategoriesId { get; set; }
    }
}
