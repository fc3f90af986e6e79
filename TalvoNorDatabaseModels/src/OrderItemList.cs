/*
 * Entity holding only its [Key] primary key, OrderItemListId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class OrderItemList
    {
        [Key]
        public long OrderItemListId { get; set; }
    }
}
