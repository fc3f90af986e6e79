/*
 * One order line, tied to its order by OrderId, with fee, extra cost, discount, tax, quantity and
 * total amounts for the item.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class OrderItem
    {
        [Key]
        public long OrderItemId { get; set; }
        public long OrderId { get; set; }
        public string ItemName { get; set; }
        public decimal ItemGovernmentFees { get; set; }
        public decimal ItemProfessionalFees { get; set; }
        public decimal ItemExtraCost { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal ItemTotalTax { get; set; }
        public decimal TaxRates { get; set; }
        public int Quantity { get; set; }
        public decimal ItemTotal { get; set; }
        /// <summary>
        /// This is only a stored flag; nothing in this class works out ItemTotal or ItemTotalTax
        /// from it.
        /// </summary>
        public bool ItemTaxInclusive { get; set; }
    }
}
