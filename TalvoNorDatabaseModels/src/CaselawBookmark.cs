/*
 * Bookmark of a case by a registration. CaseID is a required foreign key to CasesManagement, while
 * RegistrationID is a plain value with no relationship.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class CaselawBookmark
    {
        [Key]
        public long CaselawBookmarkId { get; set; }
        public long CaseID { get; set; }
        public long RegistrationID { get; set; }
        public bool IsValid { get; set; } = true;
        [ForeignKey("CaseID")]
        public CasesManagement CasesManagement { get; set; }
    }
}
