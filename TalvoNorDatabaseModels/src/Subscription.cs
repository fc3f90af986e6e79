/*
 * Entity holding only its [Key] primary key, SubscriptionId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Subscription
    {
        [Key]
        public long SubscriptionId { get; set; }
    }
}
