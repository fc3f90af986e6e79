/*
 * Entity for an SEO record with a type code, an id, title, description, canonical URL and
 * keywords, plus status, remarks and audit defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ManageSEO
    {
        [Key]
        public long ManageSEOId { get; set; }
        /// <summary>
        /// Required never fails on a non-nullable long, so a value of 0 passes validation. By
        /// default only the Required string fields below reject null, empty or whitespace-only
        /// input.
        /// </summary>
        [Required]
        public long ManageSEOType { get; set; }
        [Required]
        public long SEONameId { get; set; }
        [Required]
        public string SeoTitle { get; set; }
        [Required]
        public string SeoDescription { get; set; }
        [Required]
        public string SeoCanonicalUrl { get; set; }
        [Required]
        public string SeoKeywords { get; set; }
        public bool IsActive { get; set; } = true;
        public bool IsValid { get; set; } = true;
        public string Remarks { get; set; } = "Manage SEO through portal";
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public long CreatedBy { get; set; } = 1;
        public DateTime ModifiedDate { get; set; } = DateTime.Now;
        public long ModifiedBy { get; set; } = 1;
    }
}
