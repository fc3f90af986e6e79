/*
 * Designation entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Designation
    {
        [Key]
        public long DesignationId { get; set; }
    }
}
