/*
 * Entity holding only its [Key] primary key, VendorTagId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorTag
    {
        [Key]
        public long VendorTagId { get; set; }
    }
}
