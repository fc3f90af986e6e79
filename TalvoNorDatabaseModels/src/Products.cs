/*
 * Entity holding only its [Key] primary key, ProductsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Products
    {
        [Key]
        public long ProductsId { get; set; }
    }
}
