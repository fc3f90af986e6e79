namespace TalvoNor.DatabaseModels
{
    public class ViewAppFeedCards
    {
        public string Title { get; set; }
    }
}
