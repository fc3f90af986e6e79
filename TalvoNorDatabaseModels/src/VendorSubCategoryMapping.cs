/*
 * Entity holding only its [Key] primary key, VendorSubCategoryMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorSubCategoryMapping
    {
        [Key]
        public long VendorSubCategoryMappingId { get; set; }
    }
}
