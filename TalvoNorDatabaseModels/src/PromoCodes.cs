/*
 * Promo code entity: the code text, keyed by the PromoCodeId that Order refers to.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class PromoCodes
    {
        [Key]
        public long PromoCodeId { get; set; }
        public string PromoCode { get; set; }
    }
}
