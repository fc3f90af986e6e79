/*
 * CompanyStatus entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanyStatus
    {
        [Key]
        public long CompanyStatusId { get; set; }
    }
}
