/*
 * Entity holding only its [Key] primary key, SocialMediaEnquiryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class SocialMediaEnquiry
    {
        [Key]
        public long SocialMediaEnquiryId { get; set; }
    }
}
