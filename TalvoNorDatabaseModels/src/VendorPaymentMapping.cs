/*
 * Entity holding only its [Key] primary key, VendorPaymentMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorPaymentMapping
    {
        [Key]
        public long VendorPaymentMappingId { get; set; }
    }
}
