/*
 * Entity holding only its [Key] primary key, ServiceDocumentMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceDocumentMapping
    {
        [Key]
        public long ServiceDocumentMappingId { get; set; }
    }
}
