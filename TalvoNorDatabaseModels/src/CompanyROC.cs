/*
 * CompanyROC entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanyROC
    {
        [Key]
        public long CompanyROCId { get; set; }
    }
}
