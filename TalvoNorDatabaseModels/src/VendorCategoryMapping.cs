/*
 * Entity holding only its [Key] primary key, VendorCategoryMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorCategoryMapping
    {
        [Key]
        public long VendorCategoryMappingId { get; set; }
    }
}
