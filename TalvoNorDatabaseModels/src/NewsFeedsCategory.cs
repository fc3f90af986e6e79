/*
 * News feed category with a name, a URL, active and validity flags that default to true, and
 * creator and modifier ids with dates; NewsFeeds rows link here optionally.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class NewsFeedsCategory
    {
        [Key]
        public long NewsFeedCategoryId { get; set; }
        public string NewsFeedCategoryName { get; set; }
        public string NewsFeedCategoryUrl { get; set; }
        public bool IsActive { get; set; } = true;
        public bool IsValid { get; set; } = true;
        public long CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public long ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
