/*
 * Entity holding only its [Key] primary key, StatesGstMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class StatesGstMapping
    {
        [Key]
        public long StatesGstMappingId { get; set; }
    }
}
