/*
 * Entity holding only its [Key] primary key, ServiceBannersId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceBanners
    {
        [Key]
        public long ServiceBannersId { get; set; }
    }
}
