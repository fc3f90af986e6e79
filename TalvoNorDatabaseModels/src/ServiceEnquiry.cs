/*
 * Entity holding only its [Key] primary key, ServiceEnquiryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceEnquiry
    {
        [Key]
        public long ServiceEnquiryId { get; set; }
    }
}
