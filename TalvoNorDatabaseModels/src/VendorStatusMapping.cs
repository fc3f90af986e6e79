/*
 * Entity holding only its [Key] primary key, VendorStatusMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorStatusMapping
    {
        [Key]
        public long VendorStatusMappingId { get; set; }
    }
}
