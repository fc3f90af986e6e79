/*
 * Entity holding only its [Key] primary key, PaymentHistoryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class PaymentHistory
    {
        [Key]
        public long PaymentHistoryId { get; set; }
    }
}
