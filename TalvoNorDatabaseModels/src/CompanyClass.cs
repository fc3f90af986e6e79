/*
 * CompanyClass entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CompanyClass
    {
        [Key]
        public long CompanyClassId { get; set; }
    }
}
