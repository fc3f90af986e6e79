using System.Collections.Generic;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Models
{
    /// <summary>
    /// An order with its items, as the order items partial view shows them.
    /// </summary>
    public class OrderDetails
    {
        public Order Order { get; set; }
        public List<OrderItem> OrderItems { get; set; }
    }
}
