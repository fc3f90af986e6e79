/*
 * View row with no key attribute that pairs a category with a tag and its name and flags whether
 * the tag is already selected.
 */
namespace TalvoNor.DatabaseModels
{
    public class NavigationMappedTags
    {
        public long CategoryId { get; set; }
        public long TagId { get; set; }
        public string TagName { get; set; }
        public bool IsAlreadySelected { get; set; }
    }
}
