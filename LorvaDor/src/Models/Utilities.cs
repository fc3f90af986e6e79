/*
 * Plain data for a utility entry: file name, icon URL and category type text.
 */
namespace LorvaDor.Models
{
    public class Utilities
    {
        public long UtilityId { get; set; }
        public string FileName { get; set; }
        public string IconUrl { get; set; }
        public string CategoryType { get; set; }
    }
}
