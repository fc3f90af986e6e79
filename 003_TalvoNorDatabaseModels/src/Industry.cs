using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Industry
    {
        [Key]
        public long IndustryId { get; set; }
    }
}
