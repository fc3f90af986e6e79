/*
 * Entity holding only its [Key] primary key, UserCategoryMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class UserCategoryMapping
    {
        [Key]
        public long UserCategoryMappingId { get; set; }
    }
}
