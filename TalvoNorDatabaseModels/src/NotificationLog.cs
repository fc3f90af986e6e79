/*
 * Log entry for a Notification with two timestamps, linked only by the NotificationID value.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class NotificationLog
    {
        [Key]
        public long NotificationLogId { get; set; }
        public long NotificationID { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
    }
}
