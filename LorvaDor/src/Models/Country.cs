/*
 * Country entity, mapped to the country table, carrying separate active and deleted flags.
 */
namespace LorvaDor.Models
{
    public partial class Country
    {
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
