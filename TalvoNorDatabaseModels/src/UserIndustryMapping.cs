/*
 * Join row that ties a registration to an industry id under its own key.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class UserIndustryMapping
    {
        [Key]
        public long UserIndustryMappingId { get; set; }
        public long RegistrationId { get; set; }
        public long IndustryId { get; set; }
    }
}
