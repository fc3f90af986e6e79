/*
 * Entity holding only its [Key] primary key, SubCategoryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class SubCategory
    {
        [Key]
        public long SubCategoryId { get; set; }
    }
}
