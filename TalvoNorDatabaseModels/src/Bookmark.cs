/*
 * Bookmark row that pairs a feed and a registration by plain ids, with an integer Type and a
 * validity flag that defaults to true.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Bookmark
    {
        [Key]
        public long BookmarkId { get; set; }
        public long FeedId { get; set; }
        public long RegistrationID { get; set; }
        public int Type { get; set; }
        public bool IsValid { get; set; } = true;
    }
}
