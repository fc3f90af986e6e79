using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class Industry
    {
        [Key]
        public long IndustryId { get; set; }
        public string IndustryName { get; set; }
        public long ParentId { get; set; }
        public bool IsValid { get; set; } = true;
        /// <summary>
        /// The industries whose ParentId is this industry's id, filled in by ProcessIndustryData.
        /// </summary>
        [NotMapped]
        public List<Industry> SubIndustries { get; set; }
        /// <summary>
        /// Whether the user has chosen this industry, set by IndustryData.
        /// </summary>
        [NotMapped]
        public bool IsSelected { get; set; }
    }
}
