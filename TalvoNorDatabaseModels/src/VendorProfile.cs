/*
 * Entity holding only its [Key] primary key, VendorProfileId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorProfile
    {
        [Key]
        public long VendorProfileId { get; set; }
    }
}
