/*
 * State lookup row with an integer id, a name, and an IsValid flag that defaults to true.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class States
    {
        [Key]
        public int StateId { get; set; }
        public string StateName { get; set; }
        public bool IsValid { get; set; } = true;
    }
}
