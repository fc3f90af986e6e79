/*
 * View row with no key attribute that pairs a category with a type and its name and flags whether
 * the type is already selected.
 */
namespace TalvoNor.DatabaseModels
{
    public class NavigationMappedType
    {
        public long CategoryId { get; set; }
        public long TypeId { get; set; }
        public string TypeName { get; set; }
        public bool IsAlreadySelected { get; set; }
    }
}
