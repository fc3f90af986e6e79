/*
 * Entity holding only its [Key] primary key, ServiceCategoryId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ServiceCategory
    {
        [Key]
        public long ServiceCategoryId { get; set; }
    }
}
