using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class UserIndustryMapping
    {
        [Key]
        public long UserIndustryMappingId { get; set; }
    }
}
