/*
 * Entity holding only its [Key] primary key, ServicesAndTagsMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServicesAndTagsMapping
    {
        [Key]
        public long ServicesAndTagsMappingId { get; set; }
    }
}
