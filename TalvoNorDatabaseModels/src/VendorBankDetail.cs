/*
 * Entity holding only its [Key] primary key, VendorBankDetailId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorBankDetail
    {
        [Key]
        public long VendorBankDetailId { get; set; }
    }
}
