/*
 * Case type lookup with an int key, a name and a validity flag that defaults to true.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CaseTypes
    {
        [Key]
        public int CaseTypeId { get; set; }
        public string CaseTypeName { get; set; }
        public bool IsValid { get; set; } = true;
    }
}
