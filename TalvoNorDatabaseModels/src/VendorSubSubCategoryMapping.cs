/*
 * Entity holding only its [Key] primary key, VendorSubSubCategoryMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorSubSubCategoryMapping
    {
        [Key]
        public long VendorSubSubCategoryMappingId { get; set; }
    }
}
