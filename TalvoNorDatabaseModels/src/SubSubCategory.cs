/*
 * Entity holding only its [Key] primary key, SubSubCategoryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class SubSubCategory
    {
        [Key]
        public long SubSubCategoryId { get; set; }
    }
}
