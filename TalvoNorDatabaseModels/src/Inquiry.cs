/*
 * Inquiry entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Inquiry
    {
        [Key]
        public long InquiryId { get; set; }
    }
}
