/*
 * CompanyDetails entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanyDetails
    {
        [Key]
        public long CompanyDetailsId { get; set; }
    }
}
