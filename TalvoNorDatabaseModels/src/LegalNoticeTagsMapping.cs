/*
 * Join row linking one tag to one notice by TagId and NoticeId, with active and valid flags and
 * audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalNoticeTagsMapping
    {
        [Key]
        public long Id { get; set; }
        /// <summary>
        /// These are plain ids with no foreign-key attributes or navigations, so loading the tag or
        /// the notice needs a separate query.
        /// </summary>
        public long TagId { get; set; }
        public long NoticeId { get; set; }
        public bool IsActive { get; set; } = true;
        public bool IsValid { get; set; } = true;
        public int OrgId { get; set; } = 1;
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        public long CreatedBy { get; set; } = 1;
        public DateTime ModifiedAt { get; set; } = DateTime.Now;
        public long ModifiedBy { get; set; } = 1;
    }
}
