/*
 * Entity holding only its [Key] primary key, VendorSubSubSubCategoryMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorSubSubSubCategoryMapping
    {
        [Key]
        public long VendorSubSubSubCategoryMappingId { get; set; }
    }
}
