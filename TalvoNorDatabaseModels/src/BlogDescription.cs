/*
 * BlogDescription entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class BlogDescription
    {
        [Key]
        public long BlogDescriptionId { get; set; }
    }
}
