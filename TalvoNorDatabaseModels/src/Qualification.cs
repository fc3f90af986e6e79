/*
 * Entity holding only its [Key] primary key, QualificationId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Qualification
    {
        [Key]
        public long QualificationId { get; set; }
    }
}
