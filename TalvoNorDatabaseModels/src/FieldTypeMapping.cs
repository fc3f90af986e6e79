/*
 * Pairs a long TypeId with an int FieldID by value, with no EF relationship.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class FieldTypeMapping
    {
        [Key]
        public long FieldTypeMappingId { get; set; }
        public long TypeId { get; set; }
        public int FieldID { get; set; }
    }
}
