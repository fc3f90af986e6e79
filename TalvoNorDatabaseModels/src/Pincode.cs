/*
 * Entity holding only its [Key] primary key, PincodeId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Pincode
    {
        [Key]
        public long PincodeId { get; set; }
    }
}
