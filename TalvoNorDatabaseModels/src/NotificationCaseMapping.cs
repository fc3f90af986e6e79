/*
 * Pairs a case id with a multi-notification id by value, with no EF relationships.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class NotificationCaseMapping
    {
        [Key]
        public long NotificationCaseMappingId { get; set; }
        public long CaseID { get; set; }
        public long MultiNotificationId { get; set; }
    }
}
