/*
 * Entity holding only its [Key] primary key, OfflinePaymentsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class OfflinePayments
    {
        [Key]
        public long OfflinePaymentsId { get; set; }
    }
}
