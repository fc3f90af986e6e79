/*
 * CliqTaxTV entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CliqTaxTV
    {
        [Key]
        public long CliqTaxTVId { get; set; }
    }
}
