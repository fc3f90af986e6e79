/*
 * Log entry for a case with creation and modification stamps, user ids and a remark; CaseID is
 * matched by value only.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CasesManagementLog
    {
        [Key]
        public long CasesManagementLogId { get; set; }
        public long CaseID { get; set; }
        public DateTime CreatedAt { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public long ModifiedBy { get; set; }
        public string Remark { get; set; }
    }
}
