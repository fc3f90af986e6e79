using System;

namespace TalvoNor.DatabaseModels
{
    /// <summary>
    /// A feed card a registration has bookmarked, with the same columns as ViewAppFeedCards.
    /// </summary>
    public class ViewAppForBookMark
    {
        public long FeedId { get; set; }
        public int Type { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public DateTime Date { get; set; }
    }
}
