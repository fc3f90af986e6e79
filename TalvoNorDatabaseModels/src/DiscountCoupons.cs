/*
 * DiscountCoupons entity holding a long key and the coupon code text.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class DiscountCoupons
    {
        [Key]
        public long DiscountCouponsId { get; set; }
        public string CouponCode { get; set; }
    }
}
