/*
 * View row with no key attribute that lists a service under a subcategory with its name, URL and
 * display order, and flags whether it is already selected.
 */
namespace TalvoNor.DatabaseModels
{
    public class NavigationMappedServices
    {
        public long SubCategoryId { get; set; }
        public long ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string ServiceUrl { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsAlreadySelected { get; set; }
    }
}
