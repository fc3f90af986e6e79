/*
 * Partial DiscountCode type whose declaration here carries only its long identifier.
 */
namespace LorvaDor.Models
{
    public partial class DiscountCode
    {
        public long DiscountCodeId { get; set; }
    }
}
