/*
 * News feed tag with a name, a URL, two flags that default to true, and creator and modifier
 * stamps; NewsTagsMapping rows reference it through a required foreign key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class NewsFeedsTag
    {
        [Key]
        public long NewsFeedTagId { get; set; }
        public string NewsFeedTagName { get; set; }
        public string NewsFeedTagUrl { get; set; }
        public bool IsActive { get; set; } = true;
        public bool IsValid { get; set; } = true;
        public long CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public long ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
