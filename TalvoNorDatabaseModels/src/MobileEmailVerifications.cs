/*
 * Entity for a numeric one-time code tied to a registration id. It starts unused and expires ten
 * minutes after the object is constructed, not after it is saved.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class MobileEmailVerifications: BaseClass
    {
        [Key]
        public long Id { get; set; }
        public long RegistrationId { get; set; }
        public int Type { get; set; }
        public int OTP { get; set; }
        public bool IsUsed { get; set; } = false;
        public DateTime ExpiryDate { get; set; } = DateTime.Now.AddMinutes(10);
    }
}
