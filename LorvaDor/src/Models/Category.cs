/*
 * Category entity that welvonexContext maps to the category table, with an active flag.
 */
namespace LorvaDor.Models
{
    public partial class Category
    {
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryIconUrl { get; set; }
        public string CategoryCountry { get; set; }
        public bool IsActive { get; set; }
    }
}
