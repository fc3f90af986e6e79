/*
 * Log entry for a news feed with dates and remarks, linked only through the NewsFeedId value, with
 * no EF relationship.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class NewsFeedsLog
    {
        [Key]
        public long NewsFeedsLogId { get; set; }
        public long NewsFeedId { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string Remarks { get; set; }
    }
}
