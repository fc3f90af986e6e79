/*
 * Chapter heading row with a key, an int chapter number id and a validity flag.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ChapterHeading
    {
        [Key]
        public long ChapterHeadingId { get; set; }
        public int ChapterNumberId { get; set; }
        public bool IsValid { get; set; } = true;
    }
}
