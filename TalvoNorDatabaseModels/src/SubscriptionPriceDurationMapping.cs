/*
 * Entity holding only its [Key] primary key, SubscriptionPriceDurationMappingId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class SubscriptionPriceDurationMapping
    {
        [Key]
        public long SubscriptionPriceDurationMappingId { get; set; }
    }
}
