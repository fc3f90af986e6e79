/*
 * Wraps a list of Notification entities so they travel as one object.
 */
using System.Collections.Generic;

namespace TalvoNor.DatabaseModels
{
    public class NotificationDetailsFactory
    {
        public List<Notification> NotificationList { get; set; }
    }
}
