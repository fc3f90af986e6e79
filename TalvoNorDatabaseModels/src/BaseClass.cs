namespace TalvoNor.DatabaseModels
{
    /// <summary>
    /// Fields shared by entities that derive from it. A new row starts valid.
    /// </summary>
    public class BaseClass
    {
        public bool IsValid { get; set; } = true;
    }
}
