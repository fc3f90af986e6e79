/*
 * BlogTag entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class BlogTag
    {
        [Key]
        public long BlogTagId { get; set; }
    }
}
