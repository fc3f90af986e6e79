/*
 * Legal category row; ParentCategoryId names another category by value, is never null, and has no
 * EF relationship.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalCategory
    {
        [Key]
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public long ParentCategoryId { get; set; }
        public bool IsValid { get; set; } = true;
    }
}
