/*
 * Entity holding only its [Key] primary key, SubSubSubCategoryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class SubSubSubCategory
    {
        [Key]
        public long SubSubSubCategoryId { get; set; }
    }
}
