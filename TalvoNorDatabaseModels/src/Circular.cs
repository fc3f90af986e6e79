/*
 * Circular entity with a required creator registration and optional category and subcategory
 * links.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class Circular
    {
        [Key]
        public long CircularID { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int Status { get; set; }
        public bool IsValid { get; set; } = true;
        public long CreatedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// Both nullable ids point into LegalCategory, so EF keeps two separate optional
        /// relationships to the same table; null means no link.
        /// </summary>
        public long? CategoryId { get; set; }
        public long? SubCategoryId { get; set; }
        [ForeignKey("CreatedBy")]
        public Registration Registration { get; set; }
        [ForeignKey("CategoryId")]
        public LegalCategory Category { get; set; }
        [ForeignKey("SubCategoryId")]
        public LegalCategory SubCategory { get; set; }
    }
}
