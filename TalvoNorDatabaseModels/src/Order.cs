/*
 * Order entity with a decimal subtotal before tax, the tax and the total, plus the id of a promo
 * code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class Order
    {
        [Key]
        public long OrderId { get; set; }
        public decimal OrderSubtotalExclTax { get; set; }
        public decimal OrderTax { get; set; }
        public decimal OrderTotal { get; set; }
        public long PromoCodeId { get; set; }
        /// <summary>
        /// [NotMapped] keeps this out of the table, so EF never fills it from PromoCodeId.
        /// </summary>
        [NotMapped]
        public PromoCodes promoCodes { get; set; }
    }
}
