using System;

namespace TalvoNor.DatabaseModels
{
    /// <summary>
    /// One feed card: a news feed, a case or a notification. Type tells which, with the values
    /// Bookmark.Type holds (1 news feed, 2 case, 3 notification).
    /// </summary>
    public class ViewAppFeedCards
    {
        public long FeedId { get; set; }
        public int Type { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public DateTime Date { get; set; }
    }
}
