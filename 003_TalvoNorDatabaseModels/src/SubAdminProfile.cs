using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class SubAdminProfile
    {
        [Key]
        public long SubAdminProfileId { get; set; }
    }
}
