/*
 * Entity holding only its [Key] primary key, ServiceTagsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceTags
    {
        [Key]
        public long ServiceTagsId { get; set; }
    }
}
