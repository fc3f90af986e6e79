/*
 * Districts entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Districts
    {
        [Key]
        public long DistrictsId { get; set; }
    }
}
