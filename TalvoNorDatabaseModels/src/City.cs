/*
 * City row with a high-court flag, a validity flag that defaults to true, and a StateId held by
 * value.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class City
    {
        [Key]
        public int CityId { get; set; }
        public string CityName { get; set; }
        public bool IsHighCourtAvailable { get; set; }
        public bool IsValid { get; set; } = true;
        public int StateId { get; set; }
    }
}
