/*
 * Entity holding only its [Key] primary key, ServiceFaqId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceFaq
    {
        [Key]
        public long ServiceFaqId { get; set; }
    }
}
