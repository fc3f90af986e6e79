/*
 * BlogPriority entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class BlogPriority
    {
        [Key]
        public long BlogPriorityId { get; set; }
    }
}
