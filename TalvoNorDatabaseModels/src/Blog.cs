/*
 * Blog entity with card details, a required creator registration and an optional category link.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class Blog
    {
        [Key]
        public long BlogId { get; set; }
        public string BlogName { get; set; }
        public string BlogUrl { get; set; }
        public string CardImage { get; set; }
        public string ShortDescription { get; set; }
        public DateTime DateOfAddition { get; set; }
        public int BlogType { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// New blogs start valid unless code sets this to false.
        /// </summary>
        public bool IsValid { get; set; } = true;
        public long CreatedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// Refers to the Category type of this namespace, not LegalCategory; null leaves the blog
        /// without a category.
        /// </summary>
        public long? CategoryId { get; set; }
        [ForeignKey("CreatedBy")]
        public Registration Registration { get; set; }
        [ForeignKey("CategoryId")]
        public Category Category { get; set; }
    }
}
