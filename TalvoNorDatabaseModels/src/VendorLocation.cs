/*
 * Entity holding only its [Key] primary key, VendorLocationId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorLocation
    {
        [Key]
        public long VendorLocationId { get; set; }
    }
}
