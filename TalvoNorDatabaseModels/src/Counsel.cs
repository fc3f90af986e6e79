/*
 * Counsel name for a case, tied by the CaseID value without an EF relationship.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Counsel
    {
        [Key]
        public long CounselId { get; set; }
        public long CaseID { get; set; }
        public string CounselName { get; set; }
    }
}
