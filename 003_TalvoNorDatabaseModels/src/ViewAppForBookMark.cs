namespace TalvoNor.DatabaseModels
{
    public class ViewAppForBookMark
    {
        public string Title { get; set; }
    }
}
