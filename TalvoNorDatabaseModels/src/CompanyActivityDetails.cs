/*
 * CompanyActivityDetails entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanyActivityDetails
    {
        [Key]
        public long CompanyActivityDetailsId { get; set; }
    }
}
