/*
 * Case entity with a required creator registration and optional category and industry links; the
 * category link points at LegalCategory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class CasesManagement
    {
        [Key]
        public long CaseID { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// New cases start active unless code sets this to false.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int CaseStatus { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        /// <summary>
        /// Nullable, so both the category and the industry links may be absent.
        /// </summary>
        public long? CategoryId { get; set; }
        public long? IndustryId { get; set; }
        [ForeignKey("CreatedBy")]
        public Registration Registration { get; set; }
        [ForeignKey("CategoryId")]
        public LegalCategory Category { get; set; }
        [ForeignKey("IndustryId")]
        public Industry Industries { get; set; }
        /// <summary>
        /// The four NotMapped lists are not columns, and EF loading or Include never fills them.
        /// Code must assign them; otherwise they stay null.
        /// </summary>
        [NotMapped]
        public List<Party> party { get; set; }
        [NotMapped]
        public List<Judge> Judge { get; set; }
        [NotMapped]
        public List<Counsel> Counsel { get; set; }
        [NotMapped]
        public List<RespondentCounsel> RespondentCounsel { get; set; }
        /// <summary>
        /// Whether the registration reading the detail has bookmarked the case.
        /// </summary>
        [NotMapped]
        public bool IsBookmarked { get; set; }
    }
}
