/*
 * Referral bonus settings with integer codes for the referral and bonus types, and fixed amounts
 * held as strings.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ReferralBonuse
    {
        [Key]
        public int Id { get; set; }
        public int ReferralType { get; set; }
        public int BonusType { get; set; }
        public string SenderFixedAmount { get; set; }
        public string ReciverFixedAmount { get; set; }
        /// <summary>
        /// Defaults to true, so a new row counts as valid unless a caller sets it otherwise.
        /// </summary>
        public bool IsValid { get; set; } = true;
    }
}
