/*
 * Links a case id to a multi-case id by value, without EF relationships.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CaseMapping
    {
        [Key]
        public long CaseMappingId { get; set; }
        public long CaseID { get; set; }
        public long MultiCaseId { get; set; }
    }
}
