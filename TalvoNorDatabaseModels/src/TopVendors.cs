/*
 * Entity holding only its [Key] primary key, TopVendorsId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class TopVendors
    {
        [Key]
        public long TopVendorsId { get; set; }
    }
}
