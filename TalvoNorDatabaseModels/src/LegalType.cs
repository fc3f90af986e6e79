/*
 * Entity for a legal notice type, with its list and header names, URL, header and tab visibility,
 * image, parent and layout ids, display order and SEO text. A new type is active, valid, in org 1
 * and attributed to user 1.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalType
    {
        [Key]
        public long TypeId { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// DisplayName sets the label used for this property in generated forms and validation
        /// messages. It does not change the column.
        /// </summary>
        [DisplayName("Type Name for Header")]
        public string TypeHeaderName { get; set; }
        public string TypeUrl { get; set; }
        public bool VisibleOnHeader { get; set; }
        public bool VisibleOnTab { get; set; }
        [DisplayName("Legal Type Image")]
        public string TypeImageUrl { get; set; }
        /// <summary>
        /// TypeParentId is a plain long with no foreign key declared, so a new instance holds 0
        /// until it is set.
        /// </summary>
        public long TypeParentId { get; set; }
        public int TypeLayoutId { get; set; }
        public int DisplayOrder { get; set; }
        public string SeoTitle { get; set; }
        public string SeoDescription { get; set; }
        public string SeoKeywords { get; set; }
        public string SeoMetatags { get; set; }
        public bool IsActive { get; set; } = true;
        public bool IsValid { get; set; } = true;
        public int OrgId { get; set; } = 1;
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        public long CreatedBy { get; set; } = 1;
        public DateTime ModifiedAt { get; set; } = DateTime.Now;
        public long ModifiedBy { get; set; } = 1;
    }
}
