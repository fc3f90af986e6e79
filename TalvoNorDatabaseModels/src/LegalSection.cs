/*
 * Entity for a named legal section with org, active and valid flags. Both dates default to the
 * construction time, while CreatedBy and UpdatedBy stay 0 until set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalSection
    {
        [Key]
        public long LegalSectionId { get; set; }
        public string LegalSectionName { get; set; }
        public int OrgId { get; set; } = 1;
        public bool IsActive { get; set; } = true;
        public bool IsValid { get; set; } = true;
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public long CreatedBy { get; set; }
        public DateTime UpdatedDate { get; set; } = DateTime.Now;
        public long UpdatedBy { get; set; }
    }
}
