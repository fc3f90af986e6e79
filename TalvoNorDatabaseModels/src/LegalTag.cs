/*
 * Entity for a tag with a name, a category id, top and home-page visibility flags, a display order
 * and a URL, plus status and audit fields that default to active, valid, org 1 and user 1.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalTag
    {
        [Key]
        public long LegalTagId { get; set; }
        public string TagName { get; set; }
        public long CategoryId { get; set; }
        public bool VisibileOnTop { get; set; }
        public bool VisibileOnHomePage { get; set; }
        public int DisplayOrder { get; set; }
        public string TagURL { get; set; }
        public bool IsActive { get; set; } = true;
        /// <summary>
        /// Rows saved without setting Remarks get this fixed note. Note that OrgId below is a long
        /// here, while most entities in this project use an int.
        /// </summary>
        public string Remarks { get; set; } = "insert through website.";
        public bool IsValid { get; set; } = true;
        public long OrgId { get; set; } = 1;
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public long CreatedBy { get; set; } = 1;
        public DateTime ModifiedDate { get; set; } = DateTime.Now;
        public long ModifiedBy { get; set; } = 1;
    }
}
