/*
 * LegalCourt entity with a long key and the court name.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalCourt
    {
        [Key]
        public long CourtId { get; set; }
        public string CourtName { get; set; }
    }
}
