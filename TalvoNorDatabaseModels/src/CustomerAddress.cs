/*
 * CustomerAddress entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CustomerAddress
    {
        [Key]
        public long CustomerAddressId { get; set; }
    }
}
