/*
 * FormsLog entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class FormsLog
    {
        [Key]
        public long FormsLogId { get; set; }
    }
}
