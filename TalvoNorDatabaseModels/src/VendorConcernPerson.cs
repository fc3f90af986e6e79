/*
 * Entity holding only its [Key] primary key, VendorConcernPersonId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class VendorConcernPerson
    {
        [Key]
        public long VendorConcernPersonId { get; set; }
    }
}
