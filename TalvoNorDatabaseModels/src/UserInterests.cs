/*
 * Join row that ties a registration to a news feed tag id under its own key.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class UserInterests
    {
        [Key]
        public long UserInterestId { get; set; }
        public long RegistrationId { get; set; }
        public long NewsFeedTagId { get; set; }
    }
}
