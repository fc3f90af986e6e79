/*
 * Entity holding only its [Key] primary key, VendorDocumentId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorDocument
    {
        [Key]
        public long VendorDocumentId { get; set; }
    }
}
