/*
 * Entity holding only its [Key] primary key, VendorGalleryImageId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorGalleryImage
    {
        [Key]
        public long VendorGalleryImageId { get; set; }
    }
}
