/*
 * Entity holding only its [Key] primary key, TagsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Tags
    {
        [Key]
        public long TagsId { get; set; }
    }
}
