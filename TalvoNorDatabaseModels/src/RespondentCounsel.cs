/*
 * Entity keyed by RespondentCounselId and tied to a case through CaseID.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class RespondentCounsel
    {
        [Key]
        public long RespondentCounselId { get; set; }
        public long CaseID { get; set; }
    }
}
