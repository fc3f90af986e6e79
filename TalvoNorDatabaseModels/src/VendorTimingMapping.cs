/*
 * Entity holding only its [Key] primary key, VendorTimingMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorTimingMapping
    {
        [Key]
        public long VendorTimingMappingId { get; set; }
    }
}
