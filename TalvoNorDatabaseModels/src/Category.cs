/*
 * Category entity with only its long key; Blog links here.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Category
    {
        [Key]
        public long CategoryId { get; set; }
    }
}
