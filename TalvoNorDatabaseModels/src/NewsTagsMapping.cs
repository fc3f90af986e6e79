/*
 * Join row between a news feed and a tag. NewsFeedId is filled through the NewsFeeds.NewsTags
 * collection, and NewsFeedTagId through the tag navigation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class NewsTagsMapping
    {
        [Key]
        public long NewsTagsMappingId { get; set; }
        public long NewsFeedId { get; set; }
        public long NewsFeedTagId { get; set; }
        [ForeignKey("NewsFeedTagId")]
        public NewsFeedsTag NewsFeedsTag { get; set; }
    }
}
