/*
 * Entity for a named integer counter that starts at 0, keyed by MobileCountersId, and inherits
 * shared fields from BaseClass.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class MobileCounter:BaseClass
    {
        [Key]
        public long MobileCountersId { get; set; }
        public string Name { get; set; }
        public int Value { get; set; } = 0;
    }
}
