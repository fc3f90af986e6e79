/*
 * Entity holding only its [Key] primary key, ProductDescriptionsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ProductDescriptions
    {
        [Key]
        public long ProductDescriptionsId { get; set; }
    }
}
