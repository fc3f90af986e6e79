/*
 * Entity holding only its [Key] primary key, ServiceAddOnsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceAddOns
    {
        [Key]
        public long ServiceAddOnsId { get; set; }
    }
}
