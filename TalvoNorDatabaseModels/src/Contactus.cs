/*
 * Contactus entity with a key and a Filedata string.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Contactus
    {
        [Key]
        public long ContactusId { get; set; }
        public string Filedata { get; set; }
    }
}
