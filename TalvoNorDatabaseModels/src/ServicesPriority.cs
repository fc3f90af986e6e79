/*
 * Entity holding only its [Key] primary key, ServicesPriorityId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServicesPriority
    {
        [Key]
        public long ServicesPriorityId { get; set; }
    }
}
