/*
 * Forms entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Forms
    {
        [Key]
        public long FormsId { get; set; }
    }
}
