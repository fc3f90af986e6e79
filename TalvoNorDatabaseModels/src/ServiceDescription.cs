/*
 * Entity holding only its [Key] primary key, ServiceDescriptionId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceDescription
    {
        [Key]
        public long ServiceDescriptionId { get; set; }
    }
}
