/*
 * CustomSections entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CustomSections
    {
        [Key]
        public long CustomSectionsId { get; set; }
    }
}
