/*
 * Guide entity with a title and a status; CreatedBy is a required foreign key behind the
 * registration navigation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class Guides
    {
        [Key]
        public long GuideId { get; set; }
        public string GuideTitle { get; set; }
        public int Status { get; set; }
        public long CreatedBy { get; set; }
        [ForeignKey("CreatedBy")]
        public Registration registration { get; set; }
    }
}
