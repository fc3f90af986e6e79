/*
 * Entity holding only its [Key] primary key, ServiceMenuBindingsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceMenuBindings
    {
        [Key]
        public long ServiceMenuBindingsId { get; set; }
    }
}
