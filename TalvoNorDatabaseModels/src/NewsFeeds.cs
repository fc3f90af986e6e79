/*
 * News feed entity with a required creator, an optional category and a one-to-many list of tag
 * mapping rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class NewsFeeds
    {
        [Key]
        public long NewsFeedId { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int Status { get; set; }
        public bool IsValid { get; set; } = true;
        public long CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public long ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public long? NewsFeedCategoryId { get; set; }
        /// <summary>
        /// Not a column; a string kept beside the NewsTags collection and filled only by code.
        /// </summary>
        [NotMapped]
        public string NewsTagsMapping { get; set; }
        [ForeignKey("NewsFeedCategoryId")]
        public NewsFeedsCategory NewsFeedsCategory { get; set; }
        /// <summary>
        /// On a collection, ForeignKey names the dependent's property, so
        /// NewsTagsMapping.NewsFeedId holds this feed's key.
        /// </summary>
        [ForeignKey("NewsFeedId")]
        public List<NewsTagsMapping> NewsTags { get; set; }
        [ForeignKey("CreatedBy")]
        public Registration Registration { get; set; }
    }
}
