/*
 * Entity holding only its [Key] primary key, ResetPasswordLinkId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ResetPasswordLink
    {
        [Key]
        public long ResetPasswordLinkId { get; set; }
    }
}
