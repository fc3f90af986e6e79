/*
 * Judge name for a case, tied by the CaseID value without an EF relationship.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Judge
    {
        [Key]
        public long JudgeId { get; set; }
        public long CaseID { get; set; }
        public string JudgeName { get; set; }
    }
}
